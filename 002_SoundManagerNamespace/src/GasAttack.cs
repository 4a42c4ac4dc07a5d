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

	private void OnTriggerEnter2D(Collider2D collision)
	{
	}
}
