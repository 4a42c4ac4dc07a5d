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

    private void OnEnable()
    {

    }

    public void ButtonClicked()
    {

    }

    public void RadioButtonClicked(int index)
    {

    }
}
