// Builds a level's rewarded-ad objects as the scene holds them, through the game's classes only.
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using static Scenes;

public static class AdScene
{
    /// <summary>
    /// The ad manager (kept from the scene that first made it), the failure toast, the reward
    /// sound, the countdown bar, the ad button that plays an ad and the reward popup with its box
    /// text and accept button; in survival, the timed reward button too.
    /// </summary>
    public static AdManagerUI Build(GameManager gameManager)
    {
        Make<AdManagerNew>("AdManagerNew");
        if (gameManager.saveLoadManager == null)
        {
            gameManager.saveLoadManager = Make<SaveLoadManager>("SaveLoadManager");
        }
        var toast = Hidden("Background", typeof(Image));
        toast.transform.SetParent(new GameObject("Ad Money Generated Toast Canvas").transform);
        var failed = Text("Ad Failed Text");
        failed.text = "The ad failed to show.";
        failed.transform.SetParent(toast.transform);
        Wire(toast.AddComponent<ToastUI>(), ("_defaultSize", 1f), ("_newSize", 1.2f), ("_pulseDuration", 0.2f),
            ("_endPosition", new Vector2(0f, 100f)), ("_moveDuration", 0.5f), ("_fadeStartDelay", 1.5f), ("_fadeDuration", 0.5f));
        toast.SetActive(true);
        Audio("Ad Sound").transform.SetParent(new GameObject("Ad Sound Toast").transform);

        var ads = Add<AdManagerUI>("Ad Button", a =>
        {
            Wire(a, ("countdownBar", new GameObject("Ad Countdown Bar", typeof(Image))));
            Text("Ad Money Text").transform.SetParent(a.transform);
            gameManager.adButton = a.gameObject.AddComponent<Button>();
            gameManager.adButton.onClick.AddListener(a.PlayRewardedAd);
        });
        // Shown only while AdManagerUI finds it; it shows again when an ad fails.
        toast.SetActive(false);

        var popup = Hidden("Rewarded Ad Finished Popup");
        gameManager.RewardedAdFinishedPopupBox = popup;
        Child(popup, Hidden("Reward Box Text", typeof(TextMeshProUGUI), typeof(RewardedAdBoxText)));
        Child(popup, Hidden("Accept Button", typeof(Button))).GetComponent<Button>().onClick.AddListener(gameManager.AcceptPopUpAdRewardButton);

        int campaign = PlayerPrefs.GetInt("CampaignSelection");
        if (campaign == 5 || campaign == 6)
        {
            TimedReward();
        }
        return ads;
    }

    /// <summary>
    /// The button that pays survival points for an ad once every wait, with its countdown text
    /// and the items it shows while a claim is open.
    /// </summary>
    public static TimeTrackedAd TimedReward() => Add<TimeTrackedAd>("Timed Reward Button", t =>
    {
        t.playerPrefsDateTime = "TimedRewardClaimed";
        t.rewardBtn = t.gameObject.AddComponent<Button>();
        t.rewardBtn.onClick.AddListener(t.ClaimReward);
        t.adItems = Child(t.gameObject, new GameObject("Timed Reward Ad Items"));
        t.countdownTxt = Text("Timed Reward Countdown");
    });

    /// <summary>
    /// The ad sample scene: the test ad manager, and the app-open sample with the message system
    /// that it raises its test message through.
    /// </summary>
    public static void Samples()
    {
        Make<MessageEventSystem>("MessageEventSystem");
        Make<TestAdManager>("TestAdManager");
        Make<AppOpenSampleAds>("AppOpenSampleAds");
    }

    static GameObject Child(GameObject parent, GameObject child)
    {
        child.transform.SetParent(parent.transform);
        child.SetActive(true);
        return child;
    }
}
