/*
 * Shows the flag at the saved Language index, which must lie within Flags.
 */
using UnityEngine;
using UnityEngine.UI;

public class LanguageFlagButton : MonoBehaviour
{
	public Sprite[] Flags;

	private Image image;

	private void Awake()
	{
		image = GetComponent<Image>();
	}

	private void Start()
	{
		image.sprite = Flags[PlayerPrefs.GetInt("Language")];
	}
}
