/// <summary>
/// Holds one static flag, aboutToLand, which is false until something sets it.
/// </summary>
public static class PlayerController
{
    public static bool aboutToLand;
}
