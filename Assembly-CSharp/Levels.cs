/// <summary>
/// MAX_LEVELS is a const, so the value 5 is compiled into every place that reads it.
/// </summary>
public static class Levels
{
    public const int MAX_LEVELS = 5;
}
