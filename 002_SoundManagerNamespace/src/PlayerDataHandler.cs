public class PlayerDataHandler
{
    public bool IsAimingEnabled()
    {
        return false;
    }
}
