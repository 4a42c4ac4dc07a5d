using System;
using System.Collections;
using System.Collections.Generic;
using Il2CppDummyDll;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using TMPro;
using DG.Tweening;
using Random = UnityEngine.Random;

/// <summary>
/// Truck that moves along direction at a speed and stop distance drawn from the min/max ranges,
/// then unloads spawnAmount copies of soldierGO with waitTime between them.
/// </summary>
public class TransportTruck : MonoBehaviour
{
    // RVA: 0x75FBD0 Offset: 0x75FBD0 VA: 0x75FBD0
    private void Start()
    {
        moveSpeed = Random.Range(minMoveSpeed, maxMoveSpeed);
        stopDist = Random.Range(minStopDist, maxStopDist);
        layerMaskTarget = LayerMask.GetMask(layerMaskTargetName);
        spriteRenderer = GetComponent<SpriteRenderer>();
    }

    // RVA: 0x75FD14 Offset: 0x75FD14 VA: 0x75FD14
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
        if (hit.collider == null && !couroutineStarted)
        {
            transform.position += (Vector3)direction * moveSpeed * Time.deltaTime;
        }
        else if (!soldiersUnloaded && !couroutineStarted)
        {
            couroutineStarted = true;
            StartCoroutine(SpawnSoldier(soldierGO, spawnAmount, waitTime));
        }
    }

    // RVA: 0x75FF58 Offset: 0x75FF58 VA: 0x75FF58
    private IEnumerator SpawnSoldier(GameObject soldier, int amount, float waitTime)
    {
        for (int i = 0; i < amount; i++)
        {
            Instantiate(soldier, transform.position, Quaternion.identity);
            yield return new WaitForSeconds(waitTime);
        }
        soldiersUnloaded = true;
    }

    [Token(Token = "0x40005EB")] [FieldOffset(Offset = "0x18")] private float moveSpeed;
    [Token(Token = "0x40005EC")] [FieldOffset(Offset = "0x1C")] private float stopDist;
    [Token(Token = "0x40005ED")] [FieldOffset(Offset = "0x20")] public Vector2 direction;
    /// <summary>
    /// Layer name the truck's target mask is built from. It must match a layer defined in the
    /// project, or the mask will find nothing.
    /// </summary>
    [Token(Token = "0x40005EE")] [FieldOffset(Offset = "0x28")] public string layerMaskTargetName;
    [Token(Token = "0x40005EF")] [FieldOffset(Offset = "0x30")] private LayerMask layerMaskTarget;
    /// <summary>
    /// Stored as a field so the latest cast result stays available between frames.
    /// </summary>
    [Token(Token = "0x40005F0")] [FieldOffset(Offset = "0x34")] private RaycastHit2D hit;
    /// <summary>
    /// The min/max pairs are range bounds. Keep each min at or below its max so the picked value
    /// stays inside the intended band.
    /// </summary>
    [Token(Token = "0x40005F1")] [FieldOffset(Offset = "0x58")] public float minMoveSpeed;
    [Token(Token = "0x40005F2")] [FieldOffset(Offset = "0x5C")] public float maxMoveSpeed;
    [Token(Token = "0x40005F3")] [FieldOffset(Offset = "0x60")] public float minStopDist;
    [Token(Token = "0x40005F4")] [FieldOffset(Offset = "0x64")] public float maxStopDist;
    [Token(Token = "0x40005F5")] [FieldOffset(Offset = "0x68")] public GameObject soldierGO;
    [Token(Token = "0x40005F6")] [FieldOffset(Offset = "0x70")] public int spawnAmount;
    [Token(Token = "0x40005F7")] [FieldOffset(Offset = "0x74")] public float waitTime;
    /// <summary>
    /// Set once the soldiers are unloaded, so unloading happens only once per truck.
    /// </summary>
    [Token(Token = "0x40005F8")] [FieldOffset(Offset = "0x78")] private bool soldiersUnloaded;
    /// <summary>
    /// Guards against starting the spawn coroutine a second time while it is still running.
    /// </summary>
    [Token(Token = "0x40005F9")] [FieldOffset(Offset = "0x79")] private bool couroutineStarted;
    [Token(Token = "0x40005FA")] [FieldOffset(Offset = "0x80")] private SpriteRenderer spriteRenderer;
    /// <summary>
    /// Remembers whether the sprite has already been flipped, so the flip is not applied twice.
    /// </summary>
    [Token(Token = "0x40005FB")] [FieldOffset(Offset = "0x88")] private bool flippedSprite;
}
