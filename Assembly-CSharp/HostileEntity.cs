/// <summary>
/// A plain class, not a component, that links a Health and a BossShip; BossShip derives from it, so
/// a boss can itself point to a Boss.
/// </summary>
public class HostileEntity
{
    public Health Health;
    public BossShip Boss;
}
