public class EnemyShip : HostileEntity
{
}
