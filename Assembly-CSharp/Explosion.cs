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
        audioManager = FindObjectOfType<DigitalRuby.SoundManagerNamespace.AudioManager>();
    }

    // Start is called before the first frame update
    void Start()
    {
        // An artillery explosion plays one of the artillery explosion sounds.
        if (isArtillery)
        {
            audioManager.PlayArtilleryExplosionSound(Random.Range(0, audioManager.ArtilleryExplosionSounds.Length));
        }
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
