/*
 * Drives a truck along direction, looking ahead each frame with a raycast for anything on the
 * named layer. The speed and the look-ahead distance are each picked once at random in Start. When
 * the ray hits, the truck stops and spawns spawnAmount copies of soldierGO at its own position,
 * waitTime seconds apart. couroutineStarted both halts movement and keeps the unload from starting
 * twice. soldiersUnloaded is set only after the last wait.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using TMPro;
using DG.Tweening;
using Random = UnityEngine.Random;

public class TransportTruck : MonoBehaviour
{
    private void Start()
    {
        // Random.Range on floats includes both ends, and the picked speed and distance stay fixed
        // for the truck's lifetime.
        moveSpeed = Random.Range(minMoveSpeed, maxMoveSpeed);
        stopDist = Random.Range(minStopDist, maxStopDist);
        layerMaskTarget = LayerMask.GetMask(layerMaskTargetName);
        spriteRenderer = GetComponent<SpriteRenderer>();
    }

    private void Update()
    {
        // The sprite faces right; a truck driving left flips it once.
        if (!flippedSprite && direction.x < 0f)
        {
            spriteRenderer.flipX = true;
            flippedSprite = true;
        }
        // It drives until a target is within stopDist ahead, then stops there and unloads.
        hit = Physics2D.Raycast(transform.position, direction, stopDist, layerMaskTarget);
        // Once the unload has started, the truck stays put even if the target later leaves the
        // ray.
        if (hit.collider == null && !couroutineStarted)
        {
            // direction is not normalized here, so its length scales the speed; direction (-2,0)
            // with moveSpeed 3 moves 6 units per second to the left.
            transform.position += (Vector3)direction * moveSpeed * Time.deltaTime;
        }
        else if (!soldiersUnloaded && !couroutineStarted)
        {
            couroutineStarted = true;
            StartCoroutine(SpawnSoldier(soldierGO, spawnAmount, waitTime));
        }
    }

    private IEnumerator SpawnSoldier(GameObject soldier, int amount, float waitTime)
    {
        for (int i = 0; i < amount; i++)
        {
            Instantiate(soldier, transform.position, Quaternion.identity);
            // It also waits after the last soldier, so with amount 3 and waitTime 1 soldiers
            // appear at 0, 1 and 2 seconds and soldiersUnloaded turns true at 3.
            yield return new WaitForSeconds(waitTime);
        }
        soldiersUnloaded = true;
    }

    private float moveSpeed;
    private float stopDist;
    public Vector2 direction;
    public string layerMaskTargetName;
    private LayerMask layerMaskTarget;
    private RaycastHit2D hit;
    public float minMoveSpeed;
    public float maxMoveSpeed;
    public float minStopDist;
    public float maxStopDist;
    public GameObject soldierGO;
    public int spawnAmount;
    public float waitTime;
    private bool soldiersUnloaded;
    private bool couroutineStarted;
    private SpriteRenderer spriteRenderer;
    private bool flippedSprite;
}
