/*
 * Tests for the smaller game scripts, one script or group per test. Most build their objects
 * inside Load, then stand in for engine events with SendMessage (trigger entries, animation
 * events), move time with Host.Run and Host.Frame, set the mouse or press keys through Host, and
 * check which objects are active, texts, animator triggers and bools, sounds, screen size and
 * volume. Hidden and Coins are shared builders: Hidden gives an inactive object so a test can see
 * a script switch it on, and Coins lays out the coin counter, its sound and the coins. Two tests
 * build outside Load and call the script's methods directly.
 */
using System;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.Rendering.PostProcessing;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

public class HelperTests : World
{
    static GameObject Hidden(string name)
    {
        var g = new GameObject(name);
        g.SetActive(false);
        return g;
    }

    [Fact]
    public void AClickJumpsThePopUpToItsEnd()
    {
        Animator animator = null;
        Load(() =>
        {
            animator = new GameObject("PopUp").AddComponent<Animator>();
            // The NewCall trigger leads to the Show state, so the pop-up is mid-animation after
            // 0.2 s.
            animator.States["NewCall"] = "Show";
            animator.gameObject.AddComponent<NotificationHelper>();
        });
        animator.SetTrigger("NewCall");
        Host.Run(0.2f);
        var before = animator.GetCurrentAnimatorStateInfo(0);
        // The click keeps the same state, compared by its hash, and only sets its normalized time
        // to 1, its end.
        animator.GetComponent<NotificationHelper>().OnPointerClick(null);
        Assert.Equal(1, animator.GetCurrentAnimatorStateInfo(0).normalizedTime);
        Assert.Equal(before.fullPathHash, animator.GetCurrentAnimatorStateInfo(0).fullPathHash);
    }

    [Fact]
    public void TheNoteIsWrittenThenShown()
    {
        RewriteManager note = null;
        Load(() =>
        {
            note = Make<RewriteManager>("Note");
            note.gameObject.AddComponent<Text>();
            note.gameObject.AddComponent<Animator>();
            note.gameObject.AddComponent<AudioSource>();
        });
        note.RewriteNote("Buy milk");
        Assert.Contains("Writing", note.GetComponent<Animator>().Triggers);
        Assert.True(note.GetComponent<AudioSource>().isPlaying);
        // The note's text stays empty while the Writing animation runs; the NewNote animation
        // event is what writes the stored text.
        Assert.Equal("", note.GetComponent<Text>().text);
        note.gameObject.SendMessage("NewNote");
        Assert.Equal("Buy milk", note.GetComponent<Text>().text);
    }

    // A coin counter, the coin sound and the given coins, the last of them an event coin.
    static coinsScript[] Coins(int count)
    {
        var counter = Make<collectCoins>("Counter");
        counter._scoreCounter = counter.gameObject.AddComponent<Text>();
        // The coin sound is found by this tag, as the test below does.
        new GameObject("Sound") { tag = "CoinSound" }.AddComponent<AudioSource>();
        var coins = Enumerable.Range(0, count).Select(i => new GameObject("Coin" + i).AddComponent<coinsScript>()).ToArray();
        // ^1 is the last coin; with a count of 1 the only coin is the event coin.
        coins[^1].EventCoin = true;
        coins[^1]._event = Hidden("Event");
        return coins;
    }

    [Fact]
    public void TouchingACoinCountsItAndAnEventCoinShowsItsEvent()
    {
        coinsScript[] coins = null;
        Load(() => coins = Coins(2));
        var counter = Object.FindObjectOfType<collectCoins>();
        var sound = GameObject.FindGameObjectWithTag("CoinSound").GetComponent<AudioSource>();
        var happening = coins[1]._event;
        var player = new GameObject("Player").AddComponent<Collider2D>();
        coins[0].gameObject.SendMessage("OnTriggerEnter2D", player);
        // The coin's object is gone only after a frame; the count and the sound happen at once,
        // and a plain coin leaves the event hidden.
        Host.Frame();
        Assert.Equal("1", counter._scoreCounter.text);
        Assert.True(sound.isPlaying);
        Assert.True(coins[0] == null);
        Assert.False(happening.activeSelf);
        coins[1].gameObject.SendMessage("OnTriggerEnter2D", player);
        // The event coin shows its event at once, with no frame in between.
        Assert.True(happening.activeSelf);
    }

    [Fact]
    public void TheNightmareZoneWarnsUntil24CoinsAndItsExitFadesIn()
    {
        ManagerNightmareTwo zone = null;
        coinsScript[] coins = null;
        GameObject fade = null;
        Load(() =>
        {
            coins = Coins(24);
            zone = new GameObject("Zone").AddComponent<ManagerNightmareTwo>();
            zone.Warning = Hidden("Warning");
            new GameObject("Exit").AddComponent<NMTwoExit>().FadeIn = fade = Hidden("FadeIn");
        });
        var player = new GameObject("Player").AddComponent<Collider2D>();
        zone.gameObject.SendMessage("OnTriggerEnter2D", player);
        Assert.True(zone.Warning.activeSelf);
        // Skip(1) collects 23 of the 24 coins; the zone is still there after them and goes only
        // once the 24th is taken.
        foreach (var coin in coins.Skip(1)) coin.gameObject.SendMessage("OnTriggerEnter2D", player);
        Host.Run(0.1f);
        Assert.True(zone != null);
        coins[0].gameObject.SendMessage("OnTriggerEnter2D", player);
        Host.Run(0.1f);
        Assert.True(zone == null);
        // The exit's trigger shows its FadeIn at once.
        Object.FindObjectOfType<NMTwoExit>().gameObject.SendMessage("OnTriggerEnter2D", player);
        Assert.True(fade.activeSelf);
    }

    [Fact]
    public void TheIconTalksWhileTheDialogTypesAndGoesCrazy()
    {
        Nightmare3Icon icon = null;
        DialogManagerEvent dialogs = null;
        Load(() =>
        {
            dialogs = Dialogs();
            icon = new GameObject("Icon").AddComponent<Nightmare3Icon>();
            icon.gameObject.AddComponent<Animator>();
        });
        var animator = icon.GetComponent<Animator>();
        var dialog = new GameObject("Dialog").AddComponent<Dialog>();
        dialog.sentences = new[] { "Hey", "Ha" };
        dialogs.StartDialog(dialog);
        Host.Frame();
        // One frame into the typing the icon talks; by 0.5 s "Hey" is done and the talking bool is
        // off.
        Assert.True(animator.GetBool("_IconTalking"));
        Host.Run(0.5f);
        Assert.False(animator.GetBool("_IconTalking"));
        icon.StartAnimCrazy();
        Assert.Contains("_IsCrazyStart", animator.Triggers);
        // With the crazy state started, the next sentence turns on _IsCrazyTalking.
        dialogs.DisplayNextSentence();
        Host.Frame();
        Assert.True(animator.GetBool("_IsCrazyTalking"));
        icon.EndCrazy();
        Assert.False(icon._ViktorCrazy);
        Assert.Contains("_IsCrazyEnd", animator.Triggers);
    }

    [Fact]
    public void PlacesChangeInRangeWithoutTheBubbleAndGoBack()
    {
        LocatorManager places = null;
        GameObject[] spots = null;
        GameObject back = null, bubble = null, fade = null;
        Load(() =>
        {
            places = new GameObject("Locator").AddComponent<LocatorManager>();
            spots = Enumerable.Range(0, 3).Select(i => new GameObject("Place" + i)).ToArray();
            Set(places, "_locateGameObject", spots.ToList());
            Set(places, "_backButton", back = new GameObject("Back"));
            Set(places, "_DialogBubble", bubble = Hidden("Bubble"));
            Set(places, "_fadeIn", fade = Hidden("FadeIn"));
        });
        // Index of the first active place, or -1 when none is.
        int Shown() => Array.FindIndex(spots, s => s.activeSelf);
        Assert.Equal(0, Shown());
        // At the start only the first place is shown and the back button is hidden.
        Assert.Single(spots, s => s.activeSelf);
        Assert.False(back.activeSelf);
        places.ChangeLocate(2);
        Assert.Equal(2, Shown());
        Assert.True(back.activeSelf);
        // Three places means indices 0 to 2, so 3 is out of range and changes nothing.
        places.ChangeLocate(3);
        Assert.Equal(2, Shown());
        bubble.SetActive(true);
        // While the dialog bubble is active, even a place in range is refused.
        places.ChangeLocate(1);
        Assert.Equal(2, Shown());
        // LastLocate goes back to place 0, the one shown before 2, and hides the back button
        // again, with the bubble still active.
        places.LastLocate();
        Assert.Equal(0, Shown());
        Assert.False(back.activeSelf);
        places.Finale();
        Assert.True(fade.activeSelf);
    }

    [Fact]
    public void TheCursorAndTheEyeFollowTheMouseWithinTheirLimits()
    {
        Transform cursor = null, eye = null;
        Load(() =>
        {
            // Camera.main is found by the MainCamera tag, so this camera is the one given to the
            // eye follower.
            new GameObject("Camera") { tag = "MainCamera" }.AddComponent<Camera>();
            var face = new GameObject("Face").transform;
            cursor = new GameObject("Cursor").AddComponent<CursorScript>().transform;
            var follower = new GameObject("Eye").AddComponent<EyeFollowWithLimit>();
            follower._cam = Camera.main;
            eye = follower.transform;
            // Both share the face as parent, so their local x values are compared.
            cursor.SetParent(face);
            eye.SetParent(face);
        });
        Host.Mouse(new Vector3(640, 240)); // far right of the screen
        Host.Run(0.1f);
        // After 0.1 s toward the far right, both stand at local x 0.05.
        Assert.Equal(0.05f, cursor.localPosition.x, 4);
        Assert.Equal(0.05f, eye.localPosition.x, 4);
        Host.Mouse(new Vector3(320 + 3 * 48, 240)); // the player's zone, x 3 in the world
        Host.Run(0.1f);
        // With the mouse at 464 px, the eye goes back to 0 while the cursor keeps its 0.05.
        Assert.Equal(0, eye.localPosition.x, 4);
        Assert.Equal(0.05f, cursor.localPosition.x, 4);
    }

    [Fact]
    public void TheVirtualCursorHidesTheSystemCursorInsideTheMonitor()
    {
        RectTransform monitor = null, pointer = null;
        GameObject over = null;
        Load(() =>
        {
            var canvas = new GameObject("Canvas", typeof(RectTransform)).AddComponent<Canvas>();
            monitor = (RectTransform)new GameObject("Monitor", typeof(RectTransform)).transform;
            monitor.SetParent(canvas.transform);
            monitor.sizeDelta = new Vector2(200, 100);
            monitor.localPosition = new Vector3(300, 200);
            pointer = (RectTransform)new GameObject("Pointer", typeof(RectTransform)).transform;
            pointer.SetParent(monitor);
            var virtualCursor = new GameObject("VirtualCursor").AddComponent<VirtualCursorController>();
            Set(virtualCursor, "virtualCursor", pointer);
            Set(virtualCursor, "monitorRect", monitor);
            Set(virtualCursor, "_gameover", over = Hidden("GameOver"));
        });
        // 350, 220 is 50 right and 20 up from the monitor's position of 300, 200, and that offset
        // is the pointer's anchored position; inside the monitor the system cursor is hidden.
        Host.Mouse(new Vector3(350, 220));
        Host.Frame();
        Assert.False(Cursor.visible);
        Assert.Equal(new Vector2(50, 20), pointer.anchoredPosition);
        // 450 is 150 right of the monitor's 300, past half of its 200 width, so the system cursor
        // shows again.
        Host.Mouse(new Vector3(450, 220));
        Host.Frame();
        Assert.True(Cursor.visible);
        Host.Mouse(new Vector3(350, 220));
        // With the game-over object active, the system cursor stays visible even inside the
        // monitor.
        over.SetActive(true);
        Host.Frame();
        Assert.True(Cursor.visible);
    }

    [Fact]
    public void ScreenAndVolumeKeysWorkAcrossScenes()
    {
        ResolutionSet keys = null;
        Load(() => keys = new GameObject("Resolution").AddComponent<ResolutionSet>());
        // Press and release fall on separate frames, so the key is up again before the next Tap.
        void Tap(KeyCode key)
        {
            Host.Press(key);
            Host.Frame();
            Host.Release(key);
            Host.Frame();
        }
        // F1 switches to full screen at 1440 × 1080, and a second time back to a 640 × 480 window.
        Tap(KeyCode.F1);
        Assert.True(Screen.fullScreen);
        Assert.Equal((1440, 1080), (Screen.width, Screen.height));
        Tap(KeyCode.F1);
        Assert.False(Screen.fullScreen);
        Assert.Equal((640, 480), (Screen.width, Screen.height));

        SceneManager.LoadScene(1);
        Host.Frame();
        // The key script outlives the scene change.
        Assert.True(keys != null);
        Tap(KeyCode.F2);
        // F2 takes the volume to 0.95 and F3 brings it back to 1.
        Assert.Equal(0.95f, AudioListener.volume, 4);
        Tap(KeyCode.F3);
        Assert.Equal(1, AudioListener.volume, 4);
    }

    [Fact]
    public void OneMusicKeeperSurvivesUntilItsScene()
    {
        SoundManager first = null, second = null;
        Load(() => (first = new GameObject("Music").AddComponent<SoundManager>())._sceneWhereDestroy = 2);
        // A second keeper in scene 1: after a frame the first survives and the newcomer is gone.
        Load(() => second = new GameObject("Music").AddComponent<SoundManager>(), 1);
        Host.Frame();
        Assert.True(first != null);
        Assert.True(second == null);
        // Loading scene 2, the first keeper's _sceneWhereDestroy, removes it.
        Load(() => { }, 2);
        Assert.True(first == null);
        Load(() => first = new GameObject("Music").AddComponent<SoundManager>());
        // DestroyMe removes the keeper after a frame.
        first.DestroyMe();
        Host.Frame();
        Assert.True(first == null);
    }

    [Fact]
    public void TheNewYearObjectShowsOnlyOnNewYear()
    {
        GameObject tree = null;
        Load(() => new GameObject("NewYear").AddComponent<NewYearMode>().objectToShow = tree = new GameObject("Tree"));
        var today = DateTime.Now;
        // The expected value comes from today's local date, December 31 or January 1, so the test
        // holds on any date.
        Assert.Equal(today.Month == 12 && today.Day == 31 || today.Month == 1 && today.Day == 1, tree.activeSelf);
    }

    [Fact]
    public void TheLaughGrowsTwentyTimes()
    {
        Text laugh = null;
        Load(() => laugh = Make<microTextAnimScript>("Laugh").gameObject.AddComponent<Text>());
        // "Ха" followed by copies of "ха": one copy at the start, two after 0.1 s.
        Assert.Equal("Хаха", laugh.text);
        Host.Run(0.1f);
        Assert.Equal("Хахаха", laugh.text);
        Host.Run(3);
        // After 3 s more there are 20 copies, 42 characters in all.
        Assert.Equal("Ха" + string.Concat(Enumerable.Repeat("ха", 20)), laugh.text);
    }

    [Fact]
    public void TheDropdownSampleShowsBothValuesOrTheError()
    {
        var sample = new GameObject("Sample").AddComponent<DropdownSample>();
        Set(sample, "text", sample.gameObject.AddComponent<TextMeshProUGUI>());
        var plain = sample.gameObject.AddComponent<TMP_Dropdown>();
        var placeholder = new GameObject("Placeholder").AddComponent<TMP_Dropdown>();
        Set(sample, "dropdownWithoutPlaceholder", plain);
        Set(sample, "dropdownWithPlaceholder", placeholder);
        (plain.value, placeholder.value) = (2, 0);
        // Values 2 and 0 give "2 - 0"; a value of -1 on the placeholder dropdown gives the error
        // text instead.
        sample.OnButtonClick();
        Assert.Equal("Selected values:\n2 - 0", ((TextMeshProUGUI)Get(sample, "text")).text);
        placeholder.value = -1;
        sample.OnButtonClick();
        Assert.Equal("Error: Please make a selection", ((TextMeshProUGUI)Get(sample, "text")).text);
    }

    [Fact]
    public void EachTensionCallRaisesTheWeight()
    {
        var tension = new GameObject("Tension").AddComponent<TensionEffectController>();
        tension._volue = tension.gameObject.AddComponent<PostProcessVolume>();
        tension.SetTensionEffect(true);
        tension.SetTensionEffect(true);
        // No Load here; the two calls are made straight on the new object and together give a
        // weight of 0.2.
        Assert.Equal(0.2f, tension._volue.weight, 4);
    }

    [Fact]
    public void TheWarningPopUpEndsIntoTheOnceOnlyDialog()
    {
        WarnMngr warn = null;
        DialogManagerEvent dialogs = null;
        Load(() =>
        {
            dialogs = Dialogs();
            var once = new GameObject("Once");
            once.AddComponent<Dialog>().sentences = new[] { "Run" };
            once.AddComponent<IsPublicStartDialog>();
            warn = new GameObject("Warning").AddComponent<WarnMngr>();
            warn.gameObject.AddComponent<Animator>();
        });
        // Return on the warning pop-up sets its EndAnim trigger.
        Host.Press(KeyCode.Return);
        Host.Frame();
        Assert.Contains("EndAnim", warn.GetComponent<Animator>().Triggers);
        // The FinalMetod animation event starts the once-only dialog, whose R shows after a frame,
        // and removes the warning object.
        warn.gameObject.SendMessage("FinalMetod");
        Host.Frame();
        Assert.Equal("R", dialogs._dialogText.text);
        Assert.True(warn == null);
    }

    [Fact]
    public void AnimationEventHooksShowHidePlayAndStop()
    {
        GameObject fade = null, warning = null, ending = null;
        AudioSource sound = null;
        Animator letter = null;
        Load(() =>
        {
            new GameObject("Home").AddComponent<AtHomeAnimManager>().FadeIn = fade = Hidden("FadeIn");
            warning = new GameObject("Warning");
            warning.AddComponent<warningManager>();
            ending = new GameObject("Ending");
            ending.AddComponent<WarningAnim>();
            var dream = new GameObject("Dream").AddComponent<ManagerAfterDreamOne>();
            dream._audio = sound = dream.gameObject.AddComponent<AudioSource>();
            letter = new GameObject("Letter").AddComponent<Animator>();
            Set(letter.gameObject.AddComponent<HelperLetter>(), "Animator", letter);
        });
        // Each message stands in for an animation event on its object; their effects are checked
        // together below.
        Object.FindObjectOfType<AtHomeAnimManager>().gameObject.SendMessage("SceneEnds");
        warning.SendMessage("AnimEnd");
        ending.SendMessage("TheEndAnim");
        sound.gameObject.SendMessage("PlaySound");
        Assert.True(fade.activeSelf);
        Assert.False(warning.activeSelf);
        Assert.False(ending.activeSelf);
        Assert.True(sound.isPlaying);
        // No message reaches the letter, yet its animator speed is already 0 after Load.
        Assert.Equal(0, letter.speed);
    }
}
