using UnityEngine;

/// <summary>
/// A troop's top collider entering this trigger sets that troop burning by flagging inFire and
/// enabling its CollisionDamager. Both sides are treated alike.
/// </summary>
public class PlayerFireExplosion : MonoBehaviour
{
	void OnTriggerEnter2D(Collider2D collision)
	{
		if (collision.gameObject.tag == "PlayerTroopsTop")
		{
			collision.gameObject.GetComponent<CollisionDamager>().inFire = true;
			collision.gameObject.GetComponent<CollisionDamager>().enabled = true;
			if(FindObjectOfType<CurrencyButtons>() != null)
			{
				// This is for the tutorial reward buttons described in TutorialTreasureManager
				FindObjectOfType<CurrencyButtons>().BoostPowerCheck();
			}
		}
		else if(collision.gameObject.tag == "EnemyTroopsTop")
		{
			collision.gameObject.GetComponent<CollisionDamager>().inFire = true;
			collision.gameObject.GetComponent<CollisionDamager>().enabled = true;
			if(FindObjectOfType<CurrencyButtons>() != null)
			{
				// This is for the tutorial reward buttons described in TutorialTreasureManager
				FindObjectOfType<CurrencyButtons>().BoostPowerCheck();
			}
		}
	}
}
