/*
 * After a random delay the unit fires the animator's throw trigger and schedules the next throw.
 * The throw clip then spawns the grenade, so throws keep repeating at random intervals.
 */
using UnityEngine;

public class GrenadeThrow : MonoBehaviour
{
	private Animator myAnimator;

	[Header("Grenade and it's spawn position")]
	[SerializeField]
	public GameObject grenade;

	[SerializeField]
	public Transform grenadeSpawnPoint;

	[Header("How many seconds grenade gets thrown by a trench troop.")]
	[Tooltip("The interval how many seconds it takes till a grenade gets thrown by trench troop.")]
	[SerializeField]
	public float grenadeThrowMinSec;

	[SerializeField]
	public float grenadeThrowMaxSec;

	private void Start()
	{
		myAnimator = GetComponent<Animator>();
		// The float overload of Random.Range includes both ends, so with 3 and 6 each wait lasts
		// from 3 to 6 seconds.
		Invoke("ThrowGrenade", Random.Range(grenadeThrowMinSec, grenadeThrowMaxSec));
	}

	private void ThrowGrenade()
	{
		// The throw clip calls SpawnGrenade.
		myAnimator.SetTrigger("ThrowGrenade");
		Invoke("ThrowGrenade", Random.Range(grenadeThrowMinSec, grenadeThrowMaxSec));
	}

	private void SpawnGrenade()
	{
		// The grenade takes both the position and the rotation of the spawn point.
		Instantiate(grenade, grenadeSpawnPoint.position, grenadeSpawnPoint.rotation);
	}
}
