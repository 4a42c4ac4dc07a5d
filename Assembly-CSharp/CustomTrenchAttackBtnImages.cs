using System;
using UnityEngine;

/// <summary>
/// Changes the attack button sprites to match the chosen side.
/// </summary>
public class CustomTrenchAttackBtnImages : MonoBehaviour
{
	private void Awake()
	{
		this.customLevelManager = UnityEngine.Object.FindObjectOfType<CustomLevelManager>();
	}

	/// <summary>
	/// Shows the sprites of the country the player takes in this level.
	/// </summary>
	private void Start()
	{
		CustomLevelManager.TrenchAttackBtnImages country = Array.Find(this.customLevelManager.trenchAttackBtnImages, images => images.countryID == CustomLevelManager.levelPlayerCountry);
		TrenchAttackBtnImages.Show(this.attackBtns, country.attackBtnImages);
	}

	private CustomLevelManager customLevelManager;

	public GameObject[] attackBtns;
}
