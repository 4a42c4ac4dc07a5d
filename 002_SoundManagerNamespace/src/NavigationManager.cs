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

    public static void CloseAccount()
    {
    }
}
