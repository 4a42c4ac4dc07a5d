using UnityEngine;

public class Landmine : MonoBehaviour
{
	public GameObject LandmineExplosion;
	public string targetMask;

	private LayerMask layerMaskTarget;

	private void Start()
	{
	}

	/// <summary>
	/// Unity calls this only when a trigger collider and a Rigidbody2D are involved.
	/// </summary>
	private void OnTriggerEnter2D(Collider2D collision)
	{
	}
}
