using UnityEngine;

/// <summary>
/// Explosion damage; artillery ones are flagged separately for sound or effect choice.
/// </summary>
public class Explosion : MonoBehaviour
{
    public int damage;
    DigitalRuby.SoundManagerNamespace.AudioManager audioManager;
    public bool isArtillery;

    void Awake()
    {
        
    }

    // Start is called before the first frame update
    void Start()
    {
        
    }

    void OnTriggerEnter2D(Collider2D collision)
    {
        // Everyone with health in the blast is hurt.
        Health health = collision.GetComponent<Health>();
        if (health != null)
        {
            health.TakeDamage(damage, true, false);
        }
    }


}
