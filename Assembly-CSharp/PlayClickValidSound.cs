using System.Text.RegularExpressions;

public static class PlayClickValidSound
{
    /// <summary>
    /// A name, an @ and a domain with a dot, without spaces.
    /// </summary>
    public static bool ValidEmail(string email)
    {
        return Regex.IsMatch(email, @"^[^@\s]+@[^@\s]+\.[^@\s]+$");
    }
}
