/// <summary>
/// Holds one static flag, which is false until something sets it.
/// </summary>
public static class SkipSomkeLogicAndAnimations
{
    public static bool skipBattleLogicAndAnimations;
}
