/*
 * Explodes when an object on the targetMask layer enters its trigger, leaving an explosion in its
 * place.
 */
using UnityEngine;

public class Landmine : MonoBehaviour
{
	public GameObject LandmineExplosion;
	public string targetMask;

	private LayerMask layerMaskTarget;

	private void Start()
	{
		layerMaskTarget = LayerMask.GetMask(targetMask);
	}

	private void OnTriggerEnter2D(Collider2D collision)
	{
		// Layer 8, for example, tests bit 256.
		if ((layerMaskTarget & 1 << collision.gameObject.layer) != 0)
		{
			Instantiate(LandmineExplosion, transform.position, Quaternion.identity);
			Destroy(gameObject);
		}
	}
}
