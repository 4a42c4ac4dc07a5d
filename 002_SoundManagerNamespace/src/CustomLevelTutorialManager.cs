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
	}

	private void Update()
	{
	}

	/// <summary>
	/// Returns IEnumerator so it can run as a Unity coroutine.
	/// </summary>
	private IEnumerator NoActionRequired(float time)
	{
		return null;
	}

	public void CloseBtnClicked()
	{
	}

	public void OnObjectPlacementStarted()
	{
	}

	public void OnObjectPlacementConfirmed()
	{
	}

	public void ShowWrongSideHint(bool show)
	{
	}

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
