/*
 * Runs a burning soldier back and forth at a random speed, then swaps it for a dead-soldier object
 * after a random whole number of seconds. Start picks the speed and starts two coroutine chains.
 * Flip01 and Flip02 start each other in turn, so the facing that Update reads switches every 0.5
 * to 1.5 seconds. Death ends the object.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class OnFire : MonoBehaviour
{
    private SpriteRenderer spriteRenderer;
    [Range(0f, 1f)]
    [SerializeField]
    private float lerpTime;
    [SerializeField]
    private Color myColor;
    public float minMoveSpeed;
    public float maxMoveSpeed;
    private float moveSpeed;
    private bool facingRight;
    private int deathTimeMin;
    private int deathTimeMax;
    public GameObject deadSoldierOnFire;
    private DigitalRuby.SoundManagerNamespace.AudioManager audioManager;

    private void Awake()
	{
        spriteRenderer = GetComponent<SpriteRenderer>();
        // A burning soldier lives 3 to 5 whole seconds.
        deathTimeMin = 3;
        // Random.Range with int arguments excludes the maximum, so 6 here gives at most 5.
        deathTimeMax = 6;
	}

    private void Start()
	{
        moveSpeed = Random.Range(minMoveSpeed, maxMoveSpeed);
        StartCoroutine(Flip01());
        StartCoroutine(Death());
    }

    private void Update()
	{
        // The soldier runs the way it faces.
        transform.Translate((facingRight ? Vector2.right : Vector2.left) * moveSpeed * Time.deltaTime);
	}

	private IEnumerator Flip01()
	{
        yield return new WaitForSeconds(Random.Range(0.5f, 1.5f));
        facingRight = true;
        spriteRenderer.flipX = true;
        // Each flip starts its partner, so the chain never ends on its own; flipX true goes with
        // facing right.
        StartCoroutine(Flip02());
	}

    private IEnumerator Flip02()
    {
        yield return new WaitForSeconds(Random.Range(0.5f, 1.5f));
        facingRight = false;
        spriteRenderer.flipX = false;
        StartCoroutine(Flip01());
    }

    private IEnumerator Death()
    {
        yield return new WaitForSeconds(Random.Range(deathTimeMin, deathTimeMax));
        Instantiate(deadSoldierOnFire, transform.position, transform.rotation);
        // Destroying the object also stops its running flip coroutines.
        Destroy(gameObject);
    }
}
