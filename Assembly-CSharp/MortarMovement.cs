using UnityEngine;

public class MortarMovement : MonoBehaviour
{
    public float minMoveSpeed;
    public float maxMoveSpeed;
    private Animator myAnimator;
    private float moveSpeed;
    [HideInInspector]
    public bool insideTrench;
    private MortarShooting shootingScript;

    private void Awake()
    {
        // The speed always starts at the maximum; minMoveSpeed is not used in this file.
        moveSpeed = maxMoveSpeed;

        myAnimator = GetComponent<Animator>();
        shootingScript = GetComponent<MortarShooting>();
    }


    // Start is called before the first frame update
    void Start()
    {
    }

    private void Update()
    {
        // The team walks left, toward the player's side, until an opponent is in its range.
        if (insideTrench || shootingScript.isShooting || myAnimator.GetBool("isDead"))
        {
            return;
        }
        transform.position += Vector3.left * moveSpeed * Time.deltaTime;
    }


    private void OnTriggerEnter2D(Collider2D other)
    {
        // Trench detection goes by object name, so any collider whose name contains Trench counts,
        // and the flag is never cleared here.
        if (other.name.Contains("Trench"))
        {
            insideTrench = true;
        }
    }
}
