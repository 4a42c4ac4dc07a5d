using System;
using Il2CppDummyDll;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using TMPro;
using DG.Tweening;
using Random = UnityEngine.Random;

/// <summary>
/// Mortar placed in an enemy trench, with per-frame logic in Update.
/// </summary>
public class TrenchEnemyMortar : MonoBehaviour
{
    // RVA: 0x763778 Offset: 0x763778 VA: 0x763778
    private void Start()
    {
        this.mortarShooting = base.GetComponent<MortarShooting>();
        this.myAnimator = base.GetComponent<Animator>();
    }

    // RVA: 0x76377C Offset: 0x76377C VA: 0x76377C
    private void Update()
    {
        // From its trench the mortar needs no target: it fires at its rate, and its firing clip
        // plays the shot (MortarBulletPS) and sends the shell (WaitBeforeFiringMortar).
        if (Time.time > this.nextFire)
        {
            this.nextFire = Time.time + 1f / this.mortarShooting.fireRate;
            this.myAnimator.SetTrigger("Shoot");
        }
    }

    private MortarShooting mortarShooting;

    private Animator myAnimator;

    private float nextFire;
}
