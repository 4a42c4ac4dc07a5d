/*
 * Shows the consent button that matches the stored choice and forwards clicks to the
 * AnalyticsManager singleton, refreshing the buttons after each give or deny.
 */
using UnityEngine;

public class AnalyticsUI : MonoBehaviour
{
    [SerializeField] private GameObject _giveConsentButtonGO;
    [SerializeField] private GameObject _denyConsentButtonGO;

    private void Start()
    {
        SetUI();
    }

    private void SetUI()
    {
        bool isGiven = AnalyticsManager.Instance.IsConsentGiven();
        // Exactly one button is visible: give while consent is not stored as given, deny once it
        // is.
        _giveConsentButtonGO.SetActive(!isGiven);
        _denyConsentButtonGO.SetActive(isGiven);
    }

    public void GiveConsentClicked()
    {
        AnalyticsManager.Instance.GiveConsent();

        SetUI();
    }

    public void DenyConsentClicked()
    {
        AnalyticsManager.Instance.DenyConsent();

        SetUI();
    }

    public void RequestDataDeletionClicked()
    {
        AnalyticsManager.Instance.RequestDataDeletion();
    }
}
