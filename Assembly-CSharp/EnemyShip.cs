/// <summary>
/// A HostileEntity with no members of its own, only the inherited Health and Boss.
/// </summary>
public class EnemyShip : HostileEntity
{
}
