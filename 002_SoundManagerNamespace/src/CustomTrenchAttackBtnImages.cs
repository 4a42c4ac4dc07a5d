using UnityEngine;

/// <summary>
/// Changes the attack button sprites to match the chosen side.
/// </summary>
public class CustomTrenchAttackBtnImages : MonoBehaviour
{
	private void Awake()
	{
	}

	private void Start()
	{
	}

	private CustomLevelManager customLevelManager;

	public GameObject[] attackBtns;
}
