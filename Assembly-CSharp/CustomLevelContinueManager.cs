/// <summary>
/// Holds one static UserGeneratedLevel reference, which is null until something assigns it.
/// </summary>
public static class CustomLevelContinueManager
{
    public static UserGeneratedLevel CurrentCustomLevel;
}
