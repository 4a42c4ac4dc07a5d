public static class NavigationManager
{
    public static Screen currentScreen;

    public static void CloseConfirmPositionMenu()
    {
    }

    /// <summary>
    /// Closes the account screens: my account and the sign-in window.
    /// </summary>
    public static void CloseAccount()
    {
        UserAccountManager.instance.myAccountWindow.SetActive(false);
        UserAccountManager.instance.signInOrCreateAccountWindow.SetActive(false);
    }
}
