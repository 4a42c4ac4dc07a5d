using UnityEngine;

public class Entity : MonoBehaviour
{
    /// <summary>
    /// A melee blow lowers the health of the soldier it lands on.
    /// </summary>
    public void Damage(int damage)
    {
        GetComponent<Health>().TakeDamage(damage, true, false);
    }
}
