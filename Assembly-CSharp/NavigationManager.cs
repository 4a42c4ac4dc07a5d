using UnityEngine;

public static class NavigationManager
{
    public static Screen currentScreen;

    /// <summary>
    /// Hides the Yes/No menu of the object being placed.
    /// </summary>
    public static void CloseConfirmPositionMenu()
    {
        GameObject menu = GameObject.Find("ConfirmPositionMenu");
        if (menu != null)
        {
            menu.SetActive(false);
        }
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
