/// <summary>
/// A HostileEntity with no members of its own; HostileEntity.Boss refers to one.
/// </summary>
public class BossShip : HostileEntity
{
}
