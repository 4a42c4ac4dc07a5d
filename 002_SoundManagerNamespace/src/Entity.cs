using UnityEngine;

public class Entity : MonoBehaviour
{
    public void Damage(int damage)
    {
    }
}
