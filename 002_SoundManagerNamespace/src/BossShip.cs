public class BossShip : HostileEntity
{
}
