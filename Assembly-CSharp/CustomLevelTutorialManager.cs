using System.Collections;
using DG.Tweening;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Drives the guided tutorial pop-ups shown in the level editor.
/// </summary>
public class CustomLevelTutorialManager : MonoBehaviour
{
	private void Awake()
	{
		this.customLevelManager = UnityEngine.Object.FindObjectOfType<CustomLevelManager>();
		// A tutorial closed once does not come back.
		base.gameObject.SetActive(CustomLevelContinueManager.CurrentCustomLevel.tutorialPlayingDb.CheckObjectPlacedDm());
	}

	/// <summary>
	/// Each step shows its pop-up and pointer until the player has done what it asks: press a place
	/// button, drag the object into place, place it. The last step, the play button, asks for
	/// nothing and ends the tutorial after a while.
	/// </summary>
	private void Update()
	{
		bool[] stepDone = { this.clickedPlaceObjectButton, this.objectHasBeenDragged, this.objectHasBeenPlaced };
		if (this.popUpIndex < stepDone.Length && stepDone[this.popUpIndex])
		{
			this.popUpIndex++;
		}
		else if (this.popUpIndex == stepDone.Length && !this.startCouroutineOnlyOnce)
		{
			this.startCouroutineOnlyOnce = true;
			base.StartCoroutine(this.NoActionRequired(5f));
		}
		for (int i = 0; i < this.popUps.Length; i++)
		{
			this.popUps[i].SetActive(i == this.popUpIndex);
		}
		this.ClickPlaceObjectButtonPointer.SetActive(this.popUpIndex == 0);
		this.DragAnimation.SetActive(this.popUpIndex == 1);
		this.HoldDownAnimation.SetActive(this.popUpIndex == 2);
		this.PlayButtonPointer.SetActive(this.popUpIndex == 3);
	}

	/// <summary>
	/// Returns IEnumerator so it can run as a Unity coroutine.
	/// </summary>
	private IEnumerator NoActionRequired(float time)
	{
		yield return new WaitForSeconds(time);
		this.CloseBtnClicked();
	}

	/// <summary>
	/// Closing ends the tutorial for good.
	/// </summary>
	public void CloseBtnClicked()
	{
		PlayerPrefs.SetInt(UserGeneratedLevel.TutorialPlaying.ClosedKey, 1);
		base.gameObject.SetActive(false);
	}

	public void OnObjectPlacementStarted()
	{
		this.objectHasBeenDragged = true;
	}

	/// <summary>
	/// A player's object belongs on the left, the player's side: one placed right of the middle
	/// shows the hint.
	/// </summary>
	public void OnObjectPlacementConfirmed()
	{
		this.objectHasBeenPlaced = true;
		this.ShowWrongSideHint(this.customLevelManager.currentSelectedGameobject.transform.position.x > 0f);
	}

	public void ShowWrongSideHint(bool show)
	{
		this.wrongSideHint.SetActive(show);
	}

	public GameObject wrongSideHint;

	public GameObject popUpBackground;

	public GameObject[] popUps;

	private int popUpIndex;

	private bool startCouroutineOnlyOnce;

	public GameObject ClickPlaceObjectButtonPointer;

	public GameObject DragAnimation;

	public GameObject HoldDownAnimation;

	public GameObject PlayButtonPointer;

	[HideInInspector]
	public bool clickedPlaceObjectButton;

	public bool objectHasBeenDragged;

	public bool objectHasBeenPlaced;

	private GameManager gameManager;

	private CustomLevelManager customLevelManager;
}
