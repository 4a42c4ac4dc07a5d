using System;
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
    private void Start()
    {
        this.mortarShooting = base.GetComponent<MortarShooting>();
        this.myAnimator = base.GetComponent<Animator>();
    }

    private void Update()
    {
        // From its trench the mortar fires at its rate even with no opponent in range, at where it
        // last aimed; its firing clip plays the shot and sends the shell.
        if (!this.mortarShooting.isShooting && TankShooting.Ready(ref this.nextFire, this.mortarShooting.fireRate))
        {
            this.myAnimator.SetTrigger("FireMortar");
        }
    }

    private MortarShooting mortarShooting;

    private Animator myAnimator;

    private float nextFire;
}
