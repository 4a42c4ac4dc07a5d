using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class OnFire : MonoBehaviour
{
    private SpriteRenderer spriteRenderer;
    /// <summary>
    /// Blend factor, kept between 0 and 1 by the inspector range, used when tinting the sprite
    /// towards myColor.
    /// </summary>
    [Range(0f, 1f)]
    [SerializeField]
    private float lerpTime;
    [SerializeField]
    private Color myColor;
    /// <summary>
    /// Per-instance speed is drawn from minMoveSpeed to maxMoveSpeed, so min must not exceed max.
    /// </summary>
    public float minMoveSpeed;
    public float maxMoveSpeed;
    private float moveSpeed;
    private bool facingRight;
    private int deathTimeMin;
    private int deathTimeMax;
    public GameObject deadSoldierOnFire;
    /// <summary>
    /// Fully qualified so the sound manager's namespace need not be imported.
    /// </summary>
    private DigitalRuby.SoundManagerNamespace.AudioManager audioManager;

    private void Awake()
	{
	}

    private void Start()
	{
    }

    private void Update()
	{
	}

	private IEnumerator Flip01()
	{
        yield return null;
	}

    private IEnumerator Flip02()
    {
        yield return null;
    }

    private IEnumerator Death()
    {
        yield return null;
    }
}
