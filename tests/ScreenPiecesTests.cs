/*
 * Tests in-level screen pieces: cinematic mode, the statistics window, camera dragging and zones,
 * toast, tutorial pointer and steps, sprite animation and effects, intro text and the loading
 * screen. Objects come from LevelScene or from Scenes.Make, Hidden and Wire with name-value field
 * pairs, and time moves through World.Run. Pointer and Drag fake input one frame of F at a time.
 * Drag returns the camera's x change, so a blocked drag reads 0.
 */
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using static World;

public class ScreenPiecesTests
{
    /// <summary>
    /// One frame at 60 frames a second.
    /// </summary>
    const float F = 1f / 60f;

    /// <summary>
    /// A touch puts one finger at height 540 with the given phase; otherwise the mouse moves there
    /// with button 0 held. One frame then runs so the camera reads it.
    /// </summary>
    static void Pointer(float x, TouchPhase phase, bool touch)
    {
        if (touch)
        {
            Input.SetTouches(new Touch { position = new Vector2(x, 540f), phase = phase });
        }
        else
        {
            Input.mousePosition = new Vector2(x, 540f);
            Input.SetMouseButton(0, true);
        }
        World.Run(F);
    }

    // Presses at one x, moves to another, lets go; returns how far the camera moved.
    static float Drag(CameraController camera, float fromX, float toX, bool touch = false)
    {
        float before = camera.transform.position.x;
        Pointer(fromX, TouchPhase.Began, touch);
        Pointer(toX, TouchPhase.Moved, touch);
        // Both the button and the touches are cleared whichever was used, and one more frame
        // finishes the drag before the difference is taken.
        Input.SetMouseButton(0, false);
        Input.SetTouches();
        World.Run(F);
        return camera.transform.position.x - before;
    }

    static ToastUI MakeToast()
    {
        var background = Scenes.Hidden("Background");
        background.AddComponent<Image>();
        new GameObject("Text", typeof(TextMeshProUGUI)).transform.SetParent(background.transform);
        // A pulse from scale 1 to 2 over 0.5, a move to height 100 over 1 and a 0.5 fade after a
        // delay of 1 set the values both toast tests check.
        return Scenes.Wire(background.AddComponent<ToastUI>(), ("_defaultSize", 1f), ("_newSize", 2f), ("_pulseDuration", 0.5f),
            ("_endPosition", new Vector2(0f, 100f)), ("_moveDuration", 1f), ("_fadeStartDelay", 1f), ("_fadeDuration", 0.5f));
    }

    /// <summary>
    /// Cinematic mode hides the other level UI but keeps its own button with the turnedOn sprite; a
    /// second press restores the UI without the Lost Menu. While statistics are open a 200-pixel
    /// drag moves the camera 0; once closed it moves and the Background matches its x.
    /// </summary>
    [Fact]
    public void TheLevelsCinematicModeHidesTheRestOfItsCanvasAndItsWindowStopsCameraDraggingWhileOpen()
    {
        World.Reset();
        SceneManager.RegisterScene(1, "Level 1", () => LevelScene.Build());
        SceneManager.LoadScene(1);
        World.Run(F);
        var cinematic = Object.FindObjectOfType<CinematicModeBtn>();
        var image = cinematic.GetComponent<Image>();

        Press("Cinematic Mode Button");
        Assert.True(new[] { "Funds Text", "Rifleman Button", "Attack Button", "Tank Ammo", "Ad Countdown Bar", "BattleStatistics" }.All(name => GameObject.Find(name) == null));
        Assert.True(cinematic.gameObject.activeInHierarchy);
        Assert.Same(cinematic.turnedOn, image.sprite);
        Press("Cinematic Mode Button");
        Assert.True(GameObject.Find("Funds Text") && GameObject.Find("Rifleman Button") && !GameObject.Find("Lost Menu"));
        Assert.Same(cinematic.turnedOff, image.sprite);

        var camera = Object.FindObjectOfType<CameraController>();
        Press("Statistics Button");
        Assert.Equal(0f, Drag(camera, 960f, 760f));
        Assert.Equal("00:00:00", GameObject.Find("Statistics Panel/timePlayedTextUI").GetComponent<TextMeshProUGUI>().text);
        Press("Statistics Panel/Close Button");
        Assert.Null(GameObject.Find("Statistics Panel"));
        Assert.True(Drag(camera, 960f, 760f) > 1f);
        Assert.Equal(camera.transform.position.x, GameObject.Find("Background").transform.position.x);
    }

    /// <summary>
    /// Time.timeScale is 0, so everything checked here runs on unscaled time. At 0.5 the toast is
    /// at scale 2 and partway up; by 1.6 it is back at 1, at height 100 and fully faded.
    /// </summary>
    [Fact]
    public void ToastPointerAndTutorialStepsPlayOnUnscaledTime()
    {
        World.Reset();
        Time.timeScale = 0f;
        var toast = MakeToast();
        var text = toast.GetComponentInChildren<TextMeshProUGUI>(true);
        var rect = (RectTransform)toast.transform;

        toast.Display();
        World.Run(0.5f);
        Assert.Equal(2f, rect.localScale.x, 0.05f);
        Assert.InRange(rect.anchoredPosition.y, 50f, 90f);
        World.Run(1.1f);
        Assert.Equal(1f, rect.localScale.x, 0.01f);
        Assert.Equal(100f, rect.anchoredPosition.y, 0.01f);
        Assert.Equal(0f, toast.GetComponent<Image>().color.a, 0.01f);
        Assert.Equal(0f, text.color.a, 0.01f);
        toast.Hide();
        Assert.False(toast.gameObject.activeSelf);

        // The pointer runs between 0 and 100: past 90 at 0.9, under 10 at 1.9 and between 50 and
        // 90 at 2.75; disabled, it stays put.
        var pointer = Scenes.Make<TutorialPointerDoTween>("Pointer", ("_startPositionX", 0f), ("_endPositionX", 100f), ("_duration", 0.5f));
        World.Run(0.9f);
        Assert.True(pointer.transform.position.x > 90f);
        World.Run(1f);
        Assert.True(pointer.transform.position.x < 10f);
        World.Run(0.85f);
        float x = pointer.transform.position.x;
        Assert.InRange(x, 50f, 90f);
        pointer.enabled = false;
        World.Run(0.5f);
        Assert.Equal(x, pointer.transform.position.x);
        // Under a canvas at height 300 the pointer keeps its anchored height.
        pointer.transform.SetParent(new GameObject("Canvas") { transform = { position = Vector3.up * 300f } }.transform, false);
        pointer.enabled = true;
        World.Run(1f);
        Assert.Equal(0f, ((RectTransform)pointer.transform).anchoredPosition.y);

        // The first rifleman step hides the background and the rifleman pointer; a repeated call
        // leaves a re-shown pointer alone, and the attack step hides its pointer.
        GameObject background = new GameObject("Background"), rifleman = new GameObject("Rifleman"), attack = new GameObject("Attack");
        var tutorial = Scenes.Make<TutorialManager>("Tutorial", ("_backgroundGO", background), ("_riflemanPointerGO", rifleman), ("_attackPointerGO", attack));
        tutorial.RiflemanStepComplete();
        Assert.False(background.activeSelf || rifleman.activeSelf);
        rifleman.SetActive(true);
        tutorial.RiflemanStepComplete();
        Assert.True(rifleman.activeSelf);
        tutorial.AttackStepComplete();
        Assert.False(attack.activeSelf);
    }

    /// <summary>
    /// Three frames at frame rate 4 show frame 1 after about 0.32 and frame 0 after about 0.82, as
    /// 0.82 times 4 is 3.3 and frame 3 wraps to 0.
    /// </summary>
    [Fact]
    public void SpriteAnimationAndEffectsFollowTheirSettings()
    {
        World.Reset();
        Sprite[] frames = { Scenes.Sprite(""), Scenes.Sprite(""), Scenes.Sprite("") };
        var animation = Scenes.Make<ImageSpriteAnimation>("Animation", ("frameRate", 4), ("imgs", frames));
        var image = animation.gameObject.AddComponent<Image>();
        var scale = Scenes.Make<ScaleEffect>("Scale", ("scalingTime", 0.5f), ("scalingSpeed", 1f), ("targetScale", 3f));
        var canvas = Scenes.Make<Canvas>("Canvas");
        ((RectTransform)canvas.transform).sizeDelta = new Vector2(1080f, 1920f);
        var bar = Scenes.Make<SetWidthElementUI>("Bar", ("parentCanvasRectTransform", canvas.transform), ("desiredScreenWidth", 0.5f));
        var temporary = Scenes.Make<DeactivateAfterTime>("Temporary", ("_timeToLive", 1f));

        World.Run(F);
        // The bar takes half of the 1080-wide canvas, 540.
        Assert.Equal(540f, ((RectTransform)bar.transform).sizeDelta.x);
        World.Run(0.3f);
        Assert.Same(frames[1], image.sprite);
        World.Run(0.5f);
        Assert.Same(frames[0], image.sprite);
        Assert.Equal(1.5f, scale.transform.localScale.x, 0.02f);
        Assert.True(temporary.gameObject.activeSelf);

        // After DontPlayAgain the sprite stays on frame 0, and by about 1.12 the object with a
        // one-second life is inactive.
        animation.DontPlayAgain();
        World.Run(0.3f);
        Assert.Same(frames[0], image.sprite);
        Assert.False(temporary.gameObject.activeSelf);
    }

    /// <summary>
    /// The intro text shows after 1 and is destroyed 2 later, which the == null check reports; the
    /// intro object turns inactive by about 4.1. The loading screen's bar is partway after two
    /// frames, with its text the rounded percent, 0.5 giving 50%, before index 1 loads and its
    /// builder runs.
    /// </summary>
    [Fact]
    public void IntroAndLoadingScreensShowHideAndLoadTheNextLevel()
    {
        World.Reset();
        bool built = false;
        SceneManager.RegisterScene(0, "Menu");
        SceneManager.RegisterScene(1, "Level", () => built = true);
        var introText = Scenes.Hidden("Intro Text");
        var intro = Scenes.Make<IntroText>("Intro", ("introText", introText), ("TimeBeforeVisible", 1f), ("timeBeforeDelete", 2f));
        var bar = Scenes.Make<Image>("Bar");
        var progress = Scenes.Make<Text>("Progress");
        var screen = Scenes.Make<LoadingScreen>("Loading Screen", ("loadingBar", bar), ("progressTxt", progress));
        Scenes.Wire(screen, ("loadingScreen", screen.gameObject));
        var level = Scenes.Make<GameManager>("GameManager", ("nextSceneLoad", 1));
        Scenes.Make<GameSceneLoader>("Scene Loader");

        World.Run(0.5f);
        Assert.False(introText.activeSelf);
        World.Run(1f);
        Assert.True(introText.activeSelf);
        World.Run(2f);
        Assert.True(introText == null);
        Assert.False(screen.gameObject.activeSelf);
        World.Run(0.6f);
        Assert.False(intro.gameObject.activeSelf);

        level.NextLevelButtonClicked();
        Assert.True(screen.gameObject.activeSelf);
        World.Run(2 * F);
        Assert.InRange(bar.fillAmount, 0.1f, 0.9f);
        Assert.Equal(Mathf.RoundToInt(bar.fillAmount * 100f) + "%", progress.text);
        World.Run(0.1f);
        Assert.Equal(1, SceneManager.GetActiveScene().buildIndex);
        Assert.True(built);
    }

    /// <summary>
    /// The camera starts at x 5. A 200-pixel mouse drag and a touch drag back move it 3.7 each way,
    /// with the Weather follower matching; a 400 by 400 image under the press, an object drag in
    /// the editor or a pause stops it.
    /// </summary>
    [Fact]
    public void CameraPansWithDragsOnlyWhenNothingStopsIt()
    {
        World.Reset();
        var editor = Scenes.Make<CustomLevelManager>("Editor");
        var camera = LevelScene.Camera(5f);
        var follower = Scenes.Make<FollowCamera>("Weather");

        Assert.Equal(3.7f, Drag(camera, 960f, 760f), 0.01f);
        Assert.Equal(-3.7f, Drag(camera, 760f, 960f, touch: true), 0.01f);
        Assert.Equal(camera.transform.position.x, follower.transform.position.x);

        var button = Scenes.Make<Image>("Button");
        button.transform.position = new Vector2(960f, 540f);
        ((RectTransform)button.transform).sizeDelta = new Vector2(400f, 400f);
        Assert.Equal(0f, Drag(camera, 960f, 760f));
        Object.DestroyImmediate(button.gameObject);

        editor.draggingObjectBt = true;
        Assert.Equal(0f, Drag(camera, 960f, 760f));
        editor.draggingObjectBt = false;
        // gameIsPaused is static, so finally resets it even when the assertion fails, keeping
        // later tests unpaused.
        GameManager.gameIsPaused = true;
        try
        {
            Assert.Equal(0f, Drag(camera, 960f, 760f));
        }
        finally
        {
            GameManager.gameIsPaused = false;
        }

    }

    /// <summary>
    /// A Player soldier at x -6 brings a campaign camera from 5 to 0.8 in one frame; with a
    /// CustomLevelManager present it stays at 5.
    /// </summary>
    [Fact]
    public void ASoldierEnteringTheCampaignsLeftCameraZoneBringsTheCameraToItsTargetButAUserLevelHasNoZones()
    {
        foreach (bool userLevel in new[] { false, true })
        {
            World.Reset();
            if (userLevel)
            {
                Scenes.Make<CustomLevelManager>("Editor");
            }
            var camera = LevelScene.Camera(5f);
            SoldierTests.Put("Soldier", "Player", -6f);
            World.Run(F);
            Assert.Equal(userLevel ? 5f : 0.8f, camera.transform.position.x);
        }
    }

    /// <summary>
    /// An 1880-pixel drag starting from camera x 17 ends exactly at maxX.
    /// </summary>
    [Fact]
    public void DragPastMaxXStopsAtMaxX()
    {
        World.Reset();
        var camera = LevelScene.Camera(17f);
        Drag(camera, 1900f, 20f);
        Assert.Equal(camera.maxX, camera.transform.position.x);
    }

    /// <summary>
    /// Display again at 0.8 restarts the move, so 0.5 later the toast sits lower; 0.9 into the
    /// restart its fade delay of 1 has not ended, so alpha is still 1.
    /// </summary>
    [Fact]
    public void SecondDisplayRestartsTheToastFromTheStart()
    {
        World.Reset();
        var toast = MakeToast();
        var rect = (RectTransform)toast.transform;
        toast.Display();
        World.Run(0.8f);
        float firstY = rect.anchoredPosition.y;

        toast.Display();
        World.Run(0.5f);
        Assert.True(rect.anchoredPosition.y < firstY);
        World.Run(0.4f);
        Assert.Equal(1f, toast.GetComponent<Image>().color.a);
    }
}
