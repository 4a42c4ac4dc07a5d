using UnityEngine;
using UnityEngine.UI;

// This script is attached to each bunker and controls the damage indication of bunkers.
public class BunkerDamage : MonoBehaviour
{
    Health healthScript;

    public Sprite[] bunkerDamageSprites; // Array with bunkers damaged states.

    UnityEngine.SpriteRenderer mySpriteRenderer; // Reference to this game objects sprite renderer.

    Animator myAnimator; // Reference to this game objects animator.

    public Image healthBarImg;
    /// <summary>
    /// The divisor scales health into the 0 to 1 range of the bar fill.
    /// </summary>
    public int numbToDivideHealthBy; // Dividor number of current bunkers health.

    public GameObject deadBunker;

    [HideInInspector] public bool hasBeenInstantiated = false; // Has the bunker been instantiated already?

    GameManager gameManager; // Reference to game manager

    private void Awake()
    {
        healthScript = GetComponent<Health>();
        mySpriteRenderer = GetComponent<SpriteRenderer>();
    }

    private void Start()
    {

    }

    private void Update()
    {
        CheckHealth();
    }

    // This method controls the damage indication of bunkers.
    public void CheckHealth()
    {
        // The bar fills by the health left; the damaged states follow in order as it empties.
        healthBarImg.fillAmount = healthScript.CurrentHealth / healthScript.myStructureHealth.statMaxHealth / numbToDivideHealthBy;
        int damageState = (int)((1f - healthScript.CurrentHealth / healthScript.myStructureHealth.statMaxHealth) * bunkerDamageSprites.Length);
        mySpriteRenderer.sprite = bunkerDamageSprites[Mathf.Min(damageState, bunkerDamageSprites.Length - 1)];
        // Activates the dead bunker when the bunker is destroyed.
        if (healthBarImg.fillAmount <= 0.03f && hasBeenInstantiated == false)
        {
            deadBunker.SetActive(true);
            // Deactivated rather than destroyed, so the dead bunker replaces it visually while the
            // object remains.
            gameObject.SetActive(false);
        }
    }
}
