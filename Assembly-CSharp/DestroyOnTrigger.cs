using UnityEngine;

/// <summary>
/// Trigger component configured by a layer number and a flag for whether tanks are included.
/// </summary>
public class DestroyOnTrigger : MonoBehaviour
{
    public int layer;
    public bool destroyTanks;

    void OnTriggerEnter2D(Collider2D collision)
    {
        // What enters on the layer goes; a tank only when destroyTanks is set.
        if (collision.gameObject.layer == layer && (destroyTanks || collision.GetComponent<TankDamage>() == null))
        {
            Destroy(collision.gameObject);
        }
    }
}
