/*
 * Start caches the rigidbody and starts LandGrenade. That coroutine halts the grenade, spawns the
 * explosion prefab where it rests and removes the grenade.
 */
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
		myRigidbody2D = GetComponent<Rigidbody2D>();
		StartCoroutine(LandGrenade());
	}

	private IEnumerator LandGrenade()
	{
		// It flies for a second, lies still for half a second, then explodes.
		yield return new WaitForSeconds(1f);
		myRigidbody2D.velocity = Vector2.zero;
		yield return new WaitForSeconds(0.5f);
		// The explosion is spawned unrotated, whatever the grenade's own rotation is.
		Instantiate(grenadeExplosion, transform.position, Quaternion.identity);
		Destroy(gameObject);
	}

	private void OnTriggerEnter2D(Collider2D collision)
	{
	}
}
