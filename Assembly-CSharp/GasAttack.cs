using UnityEngine;

public class GasAttack : MonoBehaviour
{
	/// <summary>
	/// Per its header, lowering this value raises the chance of gas.
	/// </summary>
	[Header("The lower value the more chances of gassing a player.")]
	public int mortalityRate;

	/// <summary>
	/// These headers document the chance scale and how bunkers affect the trigger. They are shown
	/// above counter.
	/// </summary>
	[Header("\t\t 3 – 4 chance		- Gas will be triggered even if there are no bunkers on the battlefield.")]
	[Header("\t\t 5 – 7 chance		- Gas will not be triggered if there are no bunkers on the battlefield.")]
	[Header("\t\t 8 – 9 chance		- Gas will not be triggered if there are no bunkers on the battlefield.")]
	[Header("\t\t 10 chance	- Gas will be triggered.")]
	[Header("\t\t 1  – 2  chance	- Gas will be triggered even if there are no bunkers on the battlefield")]

	private int counter;

	/// <summary>
	/// Each unit of the other side that enters draws a chance between 1 and mortalityRate: 1 to 4
	/// and 10 gas it, 5 to 9 only while a bunker stands on the battlefield. Bunkers are not gassed.
	/// </summary>
	private void OnTriggerEnter2D(Collider2D collision)
	{
		Health health = collision.GetComponent<Health>();
		if (health == null || collision.CompareTag(tag) || collision.GetComponent<BunkerShooting>() != null)
		{
			return;
		}
		counter = Random.Range(1, mortalityRate + 1);
		if (counter <= 4 || counter == 10 || (counter <= 9 && FindObjectOfType<BunkerShooting>() != null))
		{
			health.StartCoroutine(health.GasDeath());
		}
	}
}
