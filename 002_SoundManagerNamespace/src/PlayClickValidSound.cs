public static class PlayClickValidSound
{
    public static bool ValidEmail(string email)
    {
        return false;
    }
}
