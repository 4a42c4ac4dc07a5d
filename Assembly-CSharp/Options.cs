/// <summary>
/// A static sound-effect level shared by all scripts, which starts at 1 when the type loads.
/// </summary>
public static class Options
{
    public static float SfxLevel = 1f;
}
