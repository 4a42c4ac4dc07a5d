/*
 * Removes its object timeBeforeDestroy seconds after Start; zero still destroys it at the end of
 * that frame.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using TMPro;
using DG.Tweening;
using Random = UnityEngine.Random;

public class TrashCollector02 : MonoBehaviour
{
    private void Start()
    {
        Destroy(gameObject, timeBeforeDestroy);
    }

    public float timeBeforeDestroy;
}
