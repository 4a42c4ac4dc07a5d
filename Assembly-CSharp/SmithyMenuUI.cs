/// <summary>
/// Holds one static int, smithyLevel, which any script can read without an instance.
/// </summary>
public static class SmithyMenuUI
{
    public static int smithyLevel;
}
