using TMPro;

/// <summary>
/// The battle displays that scripts update without holding a reference to them.
/// </summary>
public static class UI
{
    /// <summary>
    /// The ammo display; the scene sets it.
    /// </summary>
    public static TMP_Text AmmoText;

    public static void Ammo(int available, int max)
    {
        if (AmmoText != null)
        {
            AmmoText.text = available + " / " + max;
        }
    }
}
