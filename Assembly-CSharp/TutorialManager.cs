/*
 * Hides tutorial overlays as each step is reported done. RiflemanStepComplete hides the background
 * and the rifleman pointer, and AttackStepComplete hides the attack pointer. Each step has its own
 * flag, so a repeated call does nothing, and the two steps can finish in either order.
 */
using DG.Tweening;
using UnityEngine;

public class TutorialManager : MonoBehaviour
{
    [Header("Rifleman Step")]
    private bool _riflemanStepCompleted = false;
    [SerializeField] private GameObject _backgroundGO;
    [SerializeField] private GameObject _riflemanPointerGO;

    [Header("Attack Step")]
    private bool _attackStepCompleted = false;
    [SerializeField] private GameObject _attackPointerGO;

    public void RiflemanStepComplete()
    {
        if (_riflemanStepCompleted) //One time only
            return;

        _riflemanStepCompleted = true;
        _backgroundGO.SetActive(false);
        _riflemanPointerGO.SetActive(false);
    }
    
    public void AttackStepComplete()
    {
        if (_attackStepCompleted) //One time only
            return;

        _attackStepCompleted = true;
        _attackPointerGO.SetActive(false);
    }
}
