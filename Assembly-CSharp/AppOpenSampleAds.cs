using UnityEngine;

public class AppOpenSampleAds : MonoBehaviour
{
    public void CloseAppOpenAds()
    {
        gameObject.SetActive(false);
    }

    //Developer method to trigger the app open ads
    public void Onclick()
    {
        // The callback ignores its argument; the click only raises the test event.
        MessageEventSystem.Instance.Notify(EventMessageType.TEST_SHOW_DFP_MOBILE_APP_OPEN_ADS, _ => { });
    }
}
