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
    private void Start() { }

    // RVA: 0x76377C Offset: 0x76377C VA: 0x76377C
    private void Update() { }
}
