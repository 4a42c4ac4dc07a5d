/*
 * Makes a melee unit stop and attack when a tagged collider is within 4 units along its direction.
 * Each frame a raycast from the parent's position updates the stored hit and moveSpeed. GiveDamage
 * applies damage to that stored hit and can play a scream sound.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MeleeAttack : MonoBehaviour
{
    private LayerMask layerMaskTarget;
    public Vector2 direction = Vector2.right;
    public string layerMaskTargetName;
    private Animator animator;
    private RaycastHit2D hit;

    public int damage;

    public float moveSpeed;
    public float chargeSpeed;
    private float originalMoveSpeed;

    private bool screamStarted = false;
    private AudioSource audioSource;

    private void Start()
    {
        animator = GetComponent<Animator>();
        audioSource = GetComponent<AudioSource>();
        layerMaskTarget = LayerMask.GetMask(layerMaskTargetName);

        originalMoveSpeed = moveSpeed;
    }

    private void Update()
    {
        hit = Physics2D.Raycast(transform.parent.position, direction, 4, layerMaskTarget);

        // The saved speed is restored only if moveSpeed is still zero, so a unit with no target
        // keeps its current speed untouched.
        if (hit.transform != null && hit.transform.tag != "Untagged")
        {
            animator.SetBool("IsAttacking", true);
            moveSpeed = 0;
        }
        else if(moveSpeed == 0)
        {
            animator.SetBool("IsAttacking", false);
            moveSpeed = originalMoveSpeed;
        }
    }

    public void GiveDamage()
    {
        if (hit.transform == null || hit.transform.tag == "Untagged")
        {
            return;
        }

        // The target is whatever the most recent Update raycast hit, not a fresh check.
        hit.transform.GetComponent<Entity>().Damage(damage);

        if (hit.transform.GetComponent<SpriteRenderer>() != null && hit.transform.GetComponent<EnemyAI>() != null)
        {
            if (hit.transform.GetComponent<EnemyAI>().health >= 1)
            {
                // screamStarted limits the scream to once per 10 seconds; the coroutine clears it
                // again.
                if (screamStarted == false)
                {
                    audioSource.Play();
                    screamStarted = true;
                    StartCoroutine("WaitBeforeScreamingAgain");
                }
            }          
        }
    }

    IEnumerator WaitBeforeScreamingAgain()
    {
        yield return new WaitForSeconds(10);
        screamStarted = false;
    }
}
