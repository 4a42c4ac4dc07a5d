using System.Collections;
using UnityEngine;

public partial class Grenade : MonoBehaviour
{
	private Rigidbody2D myRigidbody2D;

	[Header("Spawn Grenade explosion")]
	[SerializeField]
	public GameObject grenadeExplosion;

	private void Start()
	{
	}

	/// <summary>
	/// Coroutine covering the grenade's landing before grenadeExplosion is spawned.
	/// </summary>
	private IEnumerator LandGrenade()
	{
		return null;
	}

	private void OnTriggerEnter2D(Collider2D collision)
	{
	}
}
