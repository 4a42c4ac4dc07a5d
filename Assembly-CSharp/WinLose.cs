using System.Collections;
using UnityEngine;

public class WinLose : MonoBehaviour
{
    /// <summary>
    /// Hides the new-unit graphic and its button that GameManager.Win showed.
    /// </summary>
    public IEnumerator CloseNewUnitGraphic()
    {
        GameManager gameManager = FindObjectOfType<GameManager>();
        gameManager.unlockedUnitUI.SetActive(false);
        gameManager.unlockedUnitButton.SetActive(false);
        yield break;
    }
}
