/// <summary>
/// Holds one static int, newBunkerLevel, which any script can read without an instance.
/// </summary>
public static class BunkerMenuUI
{
    public static int newBunkerLevel;
}
