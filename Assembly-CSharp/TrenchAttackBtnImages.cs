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
/// Picks the sprite shown on each trench attack button.
/// </summary>
public class TrenchAttackBtnImages : MonoBehaviour
{
    // RVA: 0x762C88 Offset: 0x762C88 VA: 0x762C88
    private void Start()
    {
        TrenchAttackBtnImages.Show(this.attackBtns, this.trenchAttackBtnSprites);
    }

    /// <summary>
    /// Shows each sprite on the button of its index.
    /// </summary>
    public static void Show(GameObject[] attackBtns, Sprite[] sprites)
    {
        for (int i = 0; i < Mathf.Min(attackBtns.Length, sprites.Length); i++)
        {
            attackBtns[i].GetComponent<Image>().sprite = sprites[i];
        }
    }

    [Token(Token = "0x400063A")] [FieldOffset(Offset = "0x18")] private CustomLevelManager customLevelManager;
    /// <summary>
    /// Buttons pair by index with trenchAttackBtnSprites. A shorter sprite array leaves some
    /// buttons without a sprite.
    /// </summary>
    [Token(Token = "0x400063B")] [FieldOffset(Offset = "0x20")] public GameObject[] attackBtns;
    [Token(Token = "0x400063C")] [FieldOffset(Offset = "0x28")] public Sprite[] trenchAttackBtnSprites;
}
