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
/// Removes spent objects such as bomb craters after destroyTime.
/// </summary>
public class TrashCollector : MonoBehaviour
{
    // RVA: 0x760248 Offset: 0x760248 VA: 0x760248
    private void Start()
    {
        // The crater shows one of its looks at a random size until destroyTime has passed.
        if (bombcraters.Length > 0)
        {
            bombcraters[Random.Range(0, bombcraters.Length)].SetActive(true);
        }
        transform.localScale = Vector3.one * Random.Range(randomRangeMinSize, randomRangeMaxSize);
        Destroy(gameObject, destroyTime);
    }

    [Token(Token = "0x4000603")] [FieldOffset(Offset = "0x18")] public float destroyTime;
    /// <summary>
    /// Crater prefabs to pick from. An empty array leaves nothing to choose.
    /// </summary>
    [Token(Token = "0x4000604")] [FieldOffset(Offset = "0x20")] public GameObject[] bombcraters;
    /// <summary>
    /// Size range for the random scale. Keep the min at or below the max.
    /// </summary>
    [Token(Token = "0x4000605")] [FieldOffset(Offset = "0x28")] public float randomRangeMinSize;
    [Token(Token = "0x4000606")] [FieldOffset(Offset = "0x2C")] public float randomRangeMaxSize;
}
