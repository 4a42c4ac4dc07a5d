/*
 * Start fixes how many artillery strikes this flare will call and starts LandFlare. That coroutine
 * stops the flare, waits, spawns the strikes around it and destroys it. Start must run before the
 * coroutine, because the coroutine uses the cached rigidbody and the chosen count.
 */
using System.Collections;
using UnityEngine;

public partial class Flare : MonoBehaviour
{
	private Rigidbody2D myRigidbody2D;

	[Header("Time before and after the flare explodes")]
	[Tooltip("The time how long it takes till the flare explodes after landing")]
	[SerializeField]
	public float timer;

	[Header("How many artillery strikes will spawn after the flare explodes")]
	[SerializeField]
	public int artilleryStrikeMinAmount;

	[SerializeField]
	public int artilleryStrikeMaxAmount;

	[Header("Spawn artillery strike")]
	[SerializeField]
	public GameObject artilleryStrike;

	private int artilleryStrikeAmount;

	private void Start()
	{
		myRigidbody2D = GetComponent<Rigidbody2D>();
		// The integer overload of Random.Range leaves out its upper bound, so the +1 makes the
		// maximum reachable: with 2 and 4 the count is 2, 3 or 4.
		artilleryStrikeAmount = Random.Range(artilleryStrikeMinAmount, artilleryStrikeMaxAmount + 1);
		StartCoroutine(LandFlare());
	}

	/// <summary>
	/// The flare flies for a second and lands; timer seconds later it calls its artillery strikes
	/// within two units of it and is spent.
	/// </summary>
	private IEnumerator LandFlare()
	{
		yield return new WaitForSeconds(1f);
		// The wait of timer seconds counts from this stop.
		myRigidbody2D.velocity = Vector2.zero;
		yield return new WaitForSeconds(timer);
		for (int i = 0; i < artilleryStrikeAmount; i++)
		{
			// Each strike is shifted only along x by a value from -2 to 2 and keeps the flare's
			// height.
			Instantiate(artilleryStrike, transform.position + Vector3.right * Random.Range(-2f, 2f), Quaternion.identity);
		}
		Destroy(gameObject);
	}

	private IEnumerator FlareHitStopCollider()
	{
		return null;
	}

	private void OnTriggerEnter2D(Collider2D collision)
	{
	}
}
