using UnityEngine;
using UnityEngine.UI;

public class ButtonID : MonoBehaviour
{
    CustomLevelManager customLevelManager;
    public int buttonID;
    public string unitNameSaved;
    /// <summary>
    /// Sprite arrays index by frame, so selected and unselected arrays should have the same length.
    /// </summary>
    public Sprite[] ButtonSpriteUnselected; // Sprite frames of button
    public Sprite[] ButtonSpriteSelected; // Sprite frames of button when this unit is spawned.

    /// <summary>
    /// Stored as an int instead of a bool, with 1 and 0 standing for true and false.
    /// </summary>
    private int includeUnit; // Bool value of button save

    public GameObject[] radioButtons;

    public GameObject defaultSelectedButton;
    public Sprite[] defaultSelectedSprite;

    /// <summary>
    /// A unit button shows whether its unit is included, as stored (included until left out); a
    /// radio group shows its stored choice, or its default one.
    /// </summary>
    private void OnEnable()
    {
        customLevelManager = FindObjectOfType<CustomLevelManager>();
        if (radioButtons.Length == 0)
        {
            includeUnit = PlayerPrefs.GetInt(unitNameSaved, 1);
            GetComponent<Image>().sprite = includeUnit == 1 ? ButtonSpriteSelected[0] : ButtonSpriteUnselected[0];
        }
        else
        {
            ShowRadioChoice(PlayerPrefs.GetInt(unitNameSaved, System.Array.IndexOf(radioButtons, defaultSelectedButton)));
        }
    }

    /// <summary>
    /// Includes the unit in the level, or leaves it out, stored under the unit's name.
    /// </summary>
    public void ButtonClicked()
    {
        includeUnit = 1 - includeUnit;
        PlayerPrefs.SetInt(unitNameSaved, includeUnit);
        GetComponent<Image>().sprite = includeUnit == 1 ? ButtonSpriteSelected[0] : ButtonSpriteUnselected[0];
    }

    /// <summary>
    /// One choice per group: the clicked button is stored and shows selected, the others not, and
    /// the level takes the new setting.
    /// </summary>
    public void RadioButtonClicked(int index)
    {
        PlayerPrefs.SetInt(unitNameSaved, index);
        ShowRadioChoice(index);
        customLevelManager.ConfigureSettingsLevel();
    }

    private void ShowRadioChoice(int index)
    {
        for (int i = 0; i < radioButtons.Length; i++)
        {
            radioButtons[i].GetComponent<Image>().sprite = i == index ? ButtonSpriteSelected[i] : ButtonSpriteUnselected[i];
        }
    }
}
