/*
 * Holds a profile picture and headline text; enabling it changes nothing.
 */
using TMPro;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.UI;

public class AccountCreatedUI : MonoBehaviour
{
    public Image profilePictureImg;
    public TextMeshProUGUI headlineTxt;

    private void OnEnable()
    {
         
    }
}
