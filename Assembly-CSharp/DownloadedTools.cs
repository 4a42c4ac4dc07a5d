/// <summary>
/// Holds one static jagged string array, which is null until something assigns it.
/// </summary>
public static class DownloadedTools
{
    public static string[][] downloadedLevelListDataArr;
}
