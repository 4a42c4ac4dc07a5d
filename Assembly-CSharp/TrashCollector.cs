using System;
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

    public float destroyTime;
    /// <summary>
    /// Crater prefabs to pick from. An empty array leaves nothing to choose.
    /// </summary>
    public GameObject[] bombcraters;
    /// <summary>
    /// Size range for the random scale. Keep the min at or below the max.
    /// </summary>
    public float randomRangeMinSize;
    public float randomRangeMaxSize;
}
