/*
 * Exercises rewarded ads in a built level and in the ad sample scene by pressing buttons by name
 * and running the simulated world forward. Load resets the world and then runs an optional hook
 * before the scene is registered and loaded, so ad doubles, callbacks and player prefs are set
 * before the level's objects start. It then runs 2.1 s before returning the ad manager. Most
 * checks read results from what the player sees: the funds label, toasts, popups, the countdown
 * bar and sounds.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using Yodo1.MAS;
using static World;

public class AdTests
{
    /// <summary>
    /// beforeLoad runs after the reset and before the scene is built, so the values it sets are
    /// already in place when the level starts.
    /// </summary>
    static AdManagerUI Load(System.Action beforeLoad = null)
    {
        World.Reset();
        beforeLoad?.Invoke();
        SceneManager.RegisterScene(1, "Level 1", () => LevelScene.Build());
        SceneManager.LoadScene(1);
        World.Run(2.1f);
        return AdManagerUI.Instance;
    }

    static string Funds() => MoneyManager.Instance.fundsText.text;

    /// <summary>
    /// Passes true so the toast is found even while inactive, which is its state before any
    /// failure.
    /// </summary>
    static ToastUI Toast() => Object.FindObjectOfType<ToastUI>(true);

    [Fact]
    public void AnAdPaysItsRewardWithTheSoundAndItsCountdownBlocksASecondAd()
    {
        Load();
        var toast = Toast();
        var bar = GameObject.Find("Ad Countdown Bar").GetComponent<Image>();
        Assert.Equal("+50", AdManagerUI.Instance.GetComponentInChildren<TMPro.TextMeshProUGUI>().text);
        Assert.Equal("Funds: 10", Funds());

        // One press pays the shown +50 at once: 10 + 50 = 60.
        Press("Ad Button");
        Assert.Equal("Funds: 60", Funds());
        Assert.True(GameObject.Find("Ad Sound Toast/Ad Sound").GetComponent<AudioSource>().isPlaying);
        Assert.False(toast.gameObject.activeSelf);
        // 0.55 s after the press the countdown bar is expected to be half full, to two decimal
        // places.
        World.Run(0.55f);
        Assert.Equal(0.5f, bar.fillAmount, 2);

        // 21 ticks at the default difficulty: a press before they have run shows no ad.
        World.Run(1.5f);
        // 2.05 s after the first ad the countdown has not ended, so funds stay at 60. 0.1 s later,
        // at 2.15 s, a press pays again: 60 + 50 = 110.
        Press("Ad Button");
        Assert.Equal("Funds: 60", Funds());
        World.Run(0.1f);
        Press("Ad Button");
        Assert.Equal("Funds: 110", Funds());
    }

    [Fact]
    public void AWatchedAdOpensTheRewardBoxWhoseAcceptButtonPaysSevenAndHidesTheAdButton()
    {
        var ads = Load();
        var popup = GameObject.Find("Game Manager").GetComponent<GameManager>().RewardedAdFinishedPopupBox;
        Assert.False(popup.activeSelf);
        // The press both pays 50 and opens the reward popup, and it sets index 3 of
        // adGameRewardUsed.
        Press("Ad Button");
        Assert.True(popup.activeSelf && ads.adGameRewardUsed[3]);

        // Accept adds 7 more, 60 + 7 = 67, then removes the ad button entirely and closes the
        // popup.
        Press("Rewarded Ad Finished Popup/Accept Button");
        Assert.Equal("Funds: 67", Funds());
        Assert.Null(GameObject.Find("Ad Button"));
        Assert.False(popup.activeSelf);
    }

    [Fact]
    public void AnAdThatFailsToLoadOrToOpenPaysNothingAndShowsTheFailureToast()
    {
        // Runs the same checks twice, first with loading failing and then with showing failing, so
        // both failure routes must end the same way.
        foreach (bool failLoad in new[] { true, false })
        {
            int told = 0;
            // The failure switches and the OnShowAdFailed counter are set inside the hook, after
            // the reset, so they apply to the level being built.
            Load(() =>
            {
                (Yodo1U3dRewardAd.FailLoad, Yodo1U3dRewardAd.FailOpen) = (failLoad, !failLoad);
                AdManagerNew.OnShowAdFailed = () => told++;
            });
            var background = Toast().GetComponent<Image>();
            Assert.False(Toast().gameObject.activeSelf);

            Press("Ad Button");
            Assert.Equal("Funds: 10", Funds());
            // Exactly one failure report per press, and funds stay at the starting 10.
            Assert.Equal(1, told);
            Assert.True(Toast().gameObject.activeSelf);
            // The toast background must be fully opaque, with alpha 1, right after the failure.
            Assert.Equal(1f, background.color.a);
            Assert.Equal("The ad failed to show.", Toast().GetComponentInChildren<TMPro.TextMeshProUGUI>().text);
            Assert.False(GameObject.Find("Game Manager").GetComponent<GameManager>().RewardedAdFinishedPopupBox.activeSelf);
        }
    }

    [Fact]
    public void TheSampleScenesTestAdManagerStartsTheSdkThenLoadsShowsAndLogsEachEvent()
    {
        // Registers every scene so AdSamples can be loaded by name. 0.1 s lets the sample manager
        // start the SDK before an ad is requested.
        World.Reset();
        Scenes.Register();
        SceneManager.LoadScene("AdSamples");
        World.Run(0.1f);
        Object.FindObjectOfType<TestAdManager>().ShowRewardedAds();
        // The final "Reward ad loaded." comes after the close, so another ad is loaded once one
        // has been shown. Each message is compared without its "Log: " prefix.
        Assert.Equal(new[] { "Ad SDK initialized.", "Reward ad loaded.", "Reward ad opened.", "Reward ad earned.", "Reward ad closed.", "Reward ad loaded." },
            Debug.Messages.Select(m => m.Substring("Log: ".Length)));
    }

    [Fact]
    public void TheTimedRewardPaysOnceAnAdIsEarnedThenWaitsAcrossScenesAndAbsences()
    {
        // CampaignSelection 5 is stored before the level is built, and the level is then expected
        // to hold a TimeTrackedAd whose button works.
        Load(() => PlayerPrefs.SetInt("CampaignSelection", 5));
        var timed = Object.FindObjectOfType<TimeTrackedAd>();
        Assert.True(timed.rewardBtn.interactable && timed.adItems.activeSelf);

        var weapons = Object.FindObjectOfType<WeaponManager>();
        int points = weapons.SurvivalPoints;
        // A claim whose ad fails to show is over: the next survival ad pays no reward.
        Yodo1U3dRewardAd.FailOpen = true;
        Press("Timed Reward Button");
        Yodo1U3dRewardAd.FailOpen = false;
        AdManagerNew.Instance.ShowRewardedAds(AdManagerNew.Instance.PlacementSurvival);
        Assert.Equal(points, weapons.SurvivalPoints);
        // A successful claim pays 50 survival points, disables the button and hides the items,
        // starts a one-hour countdown and saves the claim time in player prefs.
        Press("Timed Reward Button");
        World.Run(0.1f);
        Assert.Equal(points + 50, weapons.SurvivalPoints);
        Assert.False(timed.rewardBtn.interactable || timed.adItems.activeSelf);
        Assert.Equal("01:00:00", timed.countdownTxt.text);
        Assert.True(PlayerPrefs.HasKey(timed.playerPrefsDateTime));

        // After the scene reloads, the saved claim time keeps the button disabled and the
        // countdown at a full hour.
        SceneManager.LoadScene(1);
        World.Run(0.1f);
        timed = Object.FindObjectOfType<TimeTrackedAd>();
        Assert.False(timed.rewardBtn.interactable);
        Assert.Equal("01:00:00", timed.countdownTxt.text);

        // Back in the app an hour less two seconds after the claim.
        PlayerPrefs.SetString(timed.playerPrefsDateTime, System.DateTime.Now.AddSeconds(-3598).ToBinary().ToString());
        // The claim is set to 3598 s ago: 3600 - 3598 = 2 s left, shown as 00:00:02 once focus
        // returns. Two more seconds re-enable the reward.
        EngineLoop.Broadcast("OnApplicationFocus", true);
        World.Run(0.1f);
        Assert.Equal("00:00:02", timed.countdownTxt.text);
        World.Run(2f);
        Assert.True(timed.rewardBtn.interactable && timed.adItems.activeSelf);
    }

    [Fact]
    public void TheSampleScenesAppOpenSampleRaisesItsTestMessageAndCloses()
    {
        World.Reset();
        Scenes.Register();
        SceneManager.LoadScene("AdSamples");
        var sample = Object.FindObjectOfType<AppOpenSampleAds>();
        // Onclick is expected to log the test app-open message, and closing deactivates the sample
        // object.
        sample.Onclick();
        Assert.Contains("Log: Message: TEST_SHOW_DFP_MOBILE_APP_OPEN_ADS", Debug.Messages);
        sample.CloseAppOpenAds();
        Assert.False(sample.gameObject.activeSelf);
    }
}
