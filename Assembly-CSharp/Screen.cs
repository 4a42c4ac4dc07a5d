/// <summary>
/// Screen kinds; NavigationManager.currentScreen holds one, and it defaults to CustomLevel, value
/// 0.
/// </summary>
public enum Screen
{
    CustomLevel
}
