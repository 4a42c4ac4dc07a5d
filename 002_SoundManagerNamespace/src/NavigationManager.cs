public static class NavigationManager
{
    public static Screen currentScreen;

    public static void CloseConfirmPositionMenu()
    {
    }

    public static void CloseAccount()
    {
    }
}
