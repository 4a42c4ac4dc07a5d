/*
 * On Start, puts each sprite from trenchAttackBtnSprites onto the Image of the attackBtns entry
 * with the same index.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using TMPro;
using DG.Tweening;
using Random = UnityEngine.Random;

public class TrenchAttackBtnImages : MonoBehaviour
{
    private void Start()
    {
        TrenchAttackBtnImages.Show(this.attackBtns, this.trenchAttackBtnSprites);
    }

    /// <summary>
    /// Shows each sprite on the button of its index.
    /// </summary>
    public static void Show(GameObject[] attackBtns, Sprite[] sprites)
    {
        // Stops at the shorter array, so with 4 buttons and 3 sprites buttons 0 to 2 change and
        // button 3 keeps its sprite.
        for (int i = 0; i < Mathf.Min(attackBtns.Length, sprites.Length); i++)
        {
            attackBtns[i].GetComponent<Image>().sprite = sprites[i];
        }
    }

    private CustomLevelManager customLevelManager;
    public GameObject[] attackBtns;
    public Sprite[] trenchAttackBtnSprites;
}
