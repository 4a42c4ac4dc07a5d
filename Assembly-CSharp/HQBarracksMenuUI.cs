/// <summary>
/// Holds one static int, newBarrackLevel, which any script can read without an instance.
/// </summary>
public static class HQBarracksMenuUI
{
    public static int newBarrackLevel;
}
