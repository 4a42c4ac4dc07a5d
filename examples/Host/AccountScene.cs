// The host's part of the account screens in the main menu: the account manager and its button,
// the sign-in, auto sign-in, my-account, password, no-internet and account-created windows and the
// cloud data manager, wired as the Inspector would wire them.
using System;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.Threading;
using UnityEngine;
using UnityEngine.UI;

public static class AccountScene
{
    public static readonly string[] ProfilePictures = { "Rifleman", "Officer", "Nurse" };

    public static UserAccountManager Build()
    {
        // The editor's save slot writes its level, name and settings under the slot's name and the
        // sign-in state it was saved in: those saved signed in are the saved games, the others the
        // local creative levels.
        string[] Slot(bool signedIn) => new[] { "", "name", "info" }.Select(part => "game_slot1" + signedIn + part).ToArray();
        Scenes.Make<LocalDataCloudDataManager>("LocalDataCloudDataManager", ("saveDataKeys", Slot(true)),
            ("survivalHighscoreKeys", new[] { "SurvivalHighscoreAllies", "SurvivalHighscoreCentralPowers" }), ("creativeLevelKeys", Slot(false)));
        var myAccount = Window<MyAccountUI>("MyAccountWindow");
        var signIn = Scenes.Wire(Window<SignInUI>("SignInWindow"), ("myAccountWindow", myAccount.gameObject), ("newestApplicationVersion", "4.1.0"));
        Window<ChangePasswordUI>("ChangePasswordWindow");
        Window<ResetPasswordUI>("ResetPasswordWindow");
        Window<AccountCreatedUI>("AccountCreatedWindow");
        return Scenes.Make<UserAccountManager>("UserAccountManager",
            ("accountBtnImg", new GameObject("AccountButton").AddComponent<Image>()),
            ("defaultAccountImgSprite", Scenes.Sprite("DefaultAccount")),
            ("profilePictureSprites", ProfilePictures.Select(Scenes.Sprite).ToArray()),
            ("signInOrCreateAccountWindow", signIn.gameObject),
            ("myAccountWindow", myAccount.gameObject),
            ("noInternetErrorWindow", Scenes.Hidden("NoInternetWindow")),
            ("autoSignInWindow", Window<AutoSignInUI>("AutoSignInWindow").gameObject));
    }

    /// <summary>
    /// A hidden window holding T: each public field of T that holds a part of a window (an object,
    /// a text, an image or a control) gets a child named after the field, each sprite a blank one
    /// named after the field; objects start hidden.
    /// </summary>
    public static T Window<T>(string name)
        where T : Component
    {
        var ui = Scenes.Hidden(name).AddComponent<T>();
        foreach (FieldInfo field in typeof(T).GetFields(BindingFlags.Public | BindingFlags.Instance))
        {
            if (field.FieldType == typeof(Sprite))
            {
                field.SetValue(ui, Scenes.Sprite(field.Name));
            }
            else if (field.FieldType == typeof(GameObject) || new[] { typeof(Graphic), typeof(Selectable) }.Any(t => t.IsAssignableFrom(field.FieldType)))
            {
                var part = new GameObject(field.Name);
                part.transform.SetParent(ui.transform);
                part.SetActive(field.FieldType != typeof(GameObject));
                field.SetValue(ui, field.FieldType == typeof(GameObject) ? part : part.AddComponent(field.FieldType));
            }
        }
        return ui;
    }

    /// <summary>
    /// Runs frames until the condition holds, giving the server's replies time to arrive; false
    /// after 5 s.
    /// </summary>
    public static bool Await(Func<bool> condition)
    {
        var clock = Stopwatch.StartNew();
        while (!condition())
        {
            if (clock.ElapsedMilliseconds > 5000)
            {
                return false;
            }
            EngineLoop.Frame();
            Thread.Sleep(1);
        }
        return true;
    }
}
