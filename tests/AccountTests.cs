/*
 * Drives the account windows against an in-process Server that xUnit builds fresh for each test
 * and Dispose stops afterwards, seeded with one account. Every test starts from NewSession, which
 * resets the world and the static user state, points the game at this server and builds the
 * account scene. SignIn fills and submits the sign-in window but does not wait for a reply, so
 * each assertion about the server's answer goes through AccountScene.Await or SignedIn. Count
 * reads the server's log of received endpoints, which lets a test prove that refused input never
 * left the client.
 */
using System;
using System.Linq;
using System.Reflection;
using LevelServer;
using UnityEngine;
using Xunit;

public class AccountTests : IDisposable
{
    /// <summary>
    /// The seeded account has profile picture 1, which is why the picture tests compare against
    /// AccountScene.ProfilePictures[1]; its email and password are the defaults SignIn fills in.
    /// </summary>
    readonly Server server = new Server(0, new Account("Ann", "ann@example.com", "secret1") { ProfilePicture = 1 });

    public void Dispose() => server.Dispose();

    /// <summary>A new start of the game: a fresh scene, no one signed in, maybe a stored token.</summary>
    UserAccountManager NewSession(string autoSignInToken = null)
    {
        // The world is reset first; the stored token is then written before AccountScene.Build, so
        // the new scene can find it as it starts.
        World.Reset();
        if (autoSignInToken != null)
        {
            PlayerPrefs.SetString(UserAccountManager.AutoSignInTokenKey, autoSignInToken);
        }
        // These statics outlive a scene, so they are cleared by hand to start signed out;
        // lastTimestamp goes back to zero because SignedIn waits for it to become positive again.
        User.LoadedUsers.Clear();
        User.CurrentUser = null;
        UserAccountManager.lastTimestamp = 0;
        Utilities.username = Utilities.userIdToken = null;
        Utilities.TorsaNiaDatabaseLink = server.Address;
        return AccountScene.Build();
    }

    /// <summary>
    /// Activates the window, fills both fields and presses the button, then returns at once; the
    /// SignInUI is returned so the caller can read its error texts after awaiting.
    /// </summary>
    internal static SignInUI SignIn(UserAccountManager account, string password = "secret1", string email = "ann@example.com")
    {
        account.signInOrCreateAccountWindow.SetActive(true);
        var signIn = account.signInOrCreateAccountWindow.GetComponent<SignInUI>();
        (signIn.emailInputField.text, signIn.passwordInputField.text) = (email, password);
        signIn.SignInBtnClicked();
        return signIn;
    }

    /// <summary>
    /// Needs both a current user and a positive lastTimestamp, so a session that only has a user
    /// object set does not count as signed in.
    /// </summary>
    internal static bool SignedIn() => AccountScene.Await(() => User.CurrentUser != null && UserAccountManager.lastTimestamp > 0);

    /// <summary>
    /// Example: after the five SignIn calls in the first test, Count("Sign_In.php") is 3, because
    /// the two calls with bad input are refused before any request is sent.
    /// </summary>
    int Count(string endpoint) => server.Received.Count(e => e == endpoint);

    [Fact]
    public void SignInRefusesBadInputThenSignsInAndFetchesTheAccountData()
    {
        var account = NewSession();
        // An empty password and a malformed email are refused locally with an error text, so
        // neither is counted by the server below.
        var signIn = SignIn(account, "");
        Assert.True(signIn.errorWindow.activeSelf);
        Assert.NotEqual("", signIn.errorMsgTxt.text);
        SignIn(account, email: "ann@example");
        Assert.Equal("Invalid Email", signIn.errorMsgTxt.text);
        SignIn(account, "wrong");
        Assert.True(AccountScene.Await(() => signIn.errorMsgTxt.text == "Wrong email or password"));
        Assert.Null(User.CurrentUser);
        // A server reporting application version 5.0.0 makes the client show the version error and
        // stay signed out; 4.1.0 lets the same sign-in through.
        server.ApplicationVersion = "5.0.0";
        SignIn(account);
        Assert.True(AccountScene.Await(() => signIn.applicationVersionError.activeSelf));
        Assert.Null(User.CurrentUser);

        server.ApplicationVersion = "4.1.0";
        SignIn(account);
        Assert.True(SignedIn());
        Assert.True(User.CurrentUser.IsLoggedIn && Utilities.userSignedIn);
        Assert.Equal("Ann", Utilities.username);
        Assert.False(string.IsNullOrEmpty(Utilities.userIdToken));
        Assert.False(signIn.errorWindow.activeSelf);
        // The stored token and the first data sync arrive after SignedIn becomes true, so they are
        // awaited rather than asserted straight away.
        Assert.True(AccountScene.Await(() => PlayerPrefs.HasKey(UserAccountManager.AutoSignInTokenKey) && Count("Sync_Data.php") == 1));
        Assert.Equal(3, Count("Sign_In.php"));
        Assert.Equal(1, Count("Get_Level_Data.php"));
    }

    [Fact]
    public void AutoSignInUsesTheStoredTokenOnTheFirstBootOnly()
    {
        SignIn(NewSession());
        Assert.True(AccountScene.Await(() => PlayerPrefs.HasKey(UserAccountManager.AutoSignInTokenKey)));
        string token = PlayerPrefs.GetString(UserAccountManager.AutoSignInTokenKey);
        // firstBootUp is a private static flag on AutoSignInUI; it outlives each scene, so it is
        // set back to true by reflection before every simulated first boot.
        var firstBootUp = typeof(AutoSignInUI).GetField("firstBootUp", BindingFlags.NonPublic | BindingFlags.Static);

        // The real token signs in and leaves the sign-in window closed; the server refuses the
        // other one, the failure text is shown and the sign-in window opens instead.
        foreach (var stored in new[] { token, "refused" })
        {
            firstBootUp.SetValue(null, true);
            var account = NewSession(stored);
            var auto = account.autoSignInWindow.GetComponent<AutoSignInUI>();
            Assert.True(AccountScene.Await(() => auto.buttonClosePanel.activeSelf));
            Assert.Equal(stored == token, User.CurrentUser != null);
            Assert.Equal(stored == token ? "Signed in as Ann" : "Automatic sign-in failed: Automatic sign-in refused", auto.textAutoSignInStatus.text);
            Assert.Equal(stored != token, account.signInOrCreateAccountWindow.activeSelf);
        }
        // Here firstBootUp is left as the previous session left it, so even a valid stored token
        // brings no auto sign-in window and no user.
        var nextBoot = NewSession(token);
        World.Run(0.1f);
        Assert.False(nextBoot.autoSignInWindow.activeSelf);
        Assert.Null(User.CurrentUser);
    }

    [Fact]
    public void AccountButtonOpensTheWindowForTheStateAndShowsThePicture()
    {
        var account = NewSession();
        account.UserBtnClicked();
        Assert.True(AccountScene.Await(() => account.signInOrCreateAccountWindow.activeSelf));
        Assert.Equal("DefaultAccount", account.accountBtnImg.sprite.name);
        Assert.False(account.myAccountWindow.activeSelf);

        SignIn(account);
        Assert.True(SignedIn());
        account.myAccountWindow.SetActive(false);
        account.UserBtnClicked();
        Assert.True(AccountScene.Await(() => account.myAccountWindow.activeSelf));
        Assert.Equal(AccountScene.ProfilePictures[1], account.accountBtnImg.sprite.name);
        // The menu loaded again shows the picture still.
        UnityEngine.SceneManagement.SceneManager.RegisterScene(0, "MainMenu", () => AccountScene.Build());
        UnityEngine.SceneManagement.SceneManager.LoadScene(0);
        World.Run(0.1f);
        account = UserAccountManager.instance;
        Assert.Equal(AccountScene.ProfilePictures[1], account.accountBtnImg.sprite.name);

        // With the server stopped, the account button shows the no-internet window instead of
        // opening an account window.
        server.Dispose();
        account.UserBtnClicked();
        Assert.True(AccountScene.Await(() => account.noInternetErrorWindow.activeSelf));
    }

    [Fact]
    public void MyAccountShowsTheUserSyncsAndSignsOut()
    {
        var account = NewSession();
        // The forgotten-password window, opened first, adds a manager of its own.
        UnityEngine.Object.FindObjectOfType<ResetPasswordUI>(true).gameObject.SetActive(true);
        SignIn(account);
        Assert.True(SignedIn());
        var my = account.myAccountWindow.GetComponent<MyAccountUI>();
        Assert.Equal(("Ann", "ann@example.com", server.Accounts[0].CreationDate), (my.usernameTxt.text, my.emailTxt.text, my.userCreateDateTxt.text));
        Assert.Equal(AccountScene.ProfilePictures[1], my.userProfilePictureImg.sprite.name);

        // Syncing uploads this value into the server's cloud data under the key CampaignsUnlocked,
        // stored as the text NationsUnlocked:64.
        PlayerPrefs.SetInt("NationsUnlocked", 64);
        my.SyncDataBtnClicked();
        Assert.True(AccountScene.Await(() => my.syncedStatusTxt.gameObject.activeSelf));
        Assert.Equal("NationsUnlocked:64", server.Accounts[0].CloudData["CampaignsUnlocked"]);

        my.SignOutBtnClicked();
        Assert.Null(User.CurrentUser);
        Assert.False(account.myAccountWindow.activeSelf || account.signInOrCreateAccountWindow.activeSelf);
        Assert.Equal("DefaultAccount", account.accountBtnImg.sprite.name);
        // After signing out, neither the sync button nor the account button may send a sync: the
        // Sync_Data.php count taken here must not change.
        int syncs = Count("Sync_Data.php");
        account.myAccountWindow.SetActive(true);
        my.SyncDataBtnClicked();
        account.UserBtnClicked();
        Assert.True(AccountScene.Await(() => account.signInOrCreateAccountWindow.activeSelf));
        Assert.Equal(syncs, Count("Sync_Data.php"));
    }

    [Fact]
    public void PasswordsChangeOnTheServerAndResetsAreAskedFor()
    {
        var account = NewSession();
        SignIn(account);
        Assert.True(SignedIn());
        var change = UnityEngine.Object.FindObjectOfType<ChangePasswordUI>(true);
        change.gameObject.SetActive(true);
        // With only the current password filled, the empty new password is refused locally: only
        // the new-password error has text.
        change.currentPasswordInputField.text = "secret1";
        change.ChangePasswordBtnClicked();
        Assert.True(change.errorWindow.activeSelf);
        Assert.Equal("", change.errorMsgCurrentPasswordTxt.text);
        Assert.NotEqual("", change.errorMsgNewPasswordTxt.text);
        (change.currentPasswordInputField.text, change.newPasswordInputField.text) = ("wrong", "secret2");
        change.ChangePasswordBtnClicked();
        Assert.True(AccountScene.Await(() => change.errorMsgCurrentPasswordTxt.text == "Current password is wrong"));
        (change.currentPasswordInputField.text, change.newPasswordInputField.text) = ("secret1", "short");
        change.ChangePasswordBtnClicked();
        Assert.True(AccountScene.Await(() => change.errorMsgNewPasswordTxt.text.StartsWith("New password")));
        Assert.Equal("", change.errorMsgCurrentPasswordTxt.text);
        change.newPasswordInputField.text = "secret2";
        change.ChangePasswordBtnClicked();
        Assert.True(AccountScene.Await(() => !change.errorWindow.activeSelf));

        // Signing out and back in shows the change reached the server: the old password is now
        // refused and the new one works.
        account.LogOutUser();
        var signIn = SignIn(account);
        Assert.True(AccountScene.Await(() => signIn.errorMsgTxt.text == "Wrong email or password"));
        SignIn(account, "secret2");
        Assert.True(SignedIn());

        var reset = UnityEngine.Object.FindObjectOfType<ResetPasswordUI>(true);
        reset.gameObject.SetActive(true);
        // An address without a domain is refused locally with Invalid Email; the valid one opens
        // the sent window and raises the server's reset-email count to 1.
        reset.emailInputField.text = "ann@";
        reset.ResetPasswordBtnClicked();
        Assert.Equal("Invalid Email", reset.errorMsgTxt.text);
        Assert.True(reset.errorWindow.activeSelf);
        reset.emailInputField.text = "ann@example.com";
        reset.ResetPasswordBtnClicked();
        Assert.True(AccountScene.Await(() => reset.resetPasswordEmailSentWindow.activeSelf));
        Assert.Contains("email is on the way to ann@example.com", reset.textResetEmailSentWindow.text);
        Assert.Equal(1, server.Accounts[0].ResetEmailsSent);
    }

    [Fact]
    public void CloudDataRestoresAFreshInstallsProgress()
    {
        var counts = new (string key, int value)[] { ("SurvivalHighscoreAllies", 17), ("NationsUnlocked", 8), (GameManager.TOTAL_LEVELS_COMPLETED_STR_KEY, 23) };
        NewSession();
        // A level designed in the editor and saved in its slot.
        EditorTests.Open();
        EditorTests.Place("Bunker");
        EditorScene.SaveInSlot("Hill, 2");
        // Captures the three PlayerPrefs entries that the editor save wrote for the level, so the
        // restore can be compared value by value.
        var progress = new[] { "", "name", "info" }.Select(part => SaveLoadManager.loadLevelKey + part).Select(key => (key, value: PlayerPrefs.GetString(key))).ToArray();
        Array.ForEach(counts, c => PlayerPrefs.SetInt(c.key, c.value));
        PlayerPrefs.SetFloat(GameStatistics._totalTimePlayedSaveKey, 3600.5f);
        UnityEngine.SceneManagement.SceneManager.LoadScene(0);
        var account = UserAccountManager.instance;
        SignIn(account);
        // Signing in with this progress in PlayerPrefs uploads it, and the test waits until the
        // server holds a SaveData entry.
        Assert.True(AccountScene.Await(() => server.Accounts[0].CloudData.ContainsKey("SaveData")));

        // A second session signs in, and its PlayerPrefs must then match every value uploaded
        // above.
        SignIn(NewSession());
        Assert.True(SignedIn());
        Assert.All(progress, p => Assert.Equal(p.value, PlayerPrefs.GetString(p.key)));
        Assert.All(counts, c => Assert.Equal(c.value, PlayerPrefs.GetInt(c.key)));
        // The playtime stored as 3600.5 comes back as 3600, without its fraction.
        Assert.Equal(3600f, PlayerPrefs.GetFloat(GameStatistics._totalTimePlayedSaveKey));
        Assert.False(PlayerPrefs.HasKey("game_slot1True"));
    }
}
