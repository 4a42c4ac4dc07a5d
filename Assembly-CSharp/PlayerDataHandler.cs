/// <summary>
/// The player's data that a soldier consults: whether units stand aiming, on unless turned off.
/// </summary>
public class PlayerDataHandler
{
    public bool aimingEnabled = true;

    public bool IsAimingEnabled()
    {
        return aimingEnabled;
    }
}
