public static class PlayerPrefsArray
{
    public static string[] GetStringArray(string key)
    {
        return new string[0];
    }

    public static void Add<T>(string key, T value)
    {
    }

    public static void Remove(string key, string value)
    {
    }
}
