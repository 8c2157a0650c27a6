/*
 * Tests of the dialog scripts: each test builds its objects inside Load, then moves time with
 * Host.Run and Host.Frame, presses keys with Host.Press or sends the starters' messages with
 * SendMessage, and reads the typed text through Shown. Manager makes the event dialog manager,
 * keeps it in a field for Shown to read, and can add an event manager. Lines makes a Dialog
 * holding sentences, and Starter puts a starting script on that Dialog's object. Shown goes
 * through the manager field, so Manager must run before it is read.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.Playables;
using UnityEngine.UI;
using Xunit;

public class DialogTests : World
{
    DialogManagerEvent manager;
    EventManager events;

    // The dialog manager and, when asked, the event manager.
    DialogManagerEvent Manager(bool withEvents = true)
    {
        manager = Dialogs();
        // When withEvents is false, events stays null, as xUnit builds a fresh test object for
        // each test.
        if (withEvents) events = new GameObject("EventManager").AddComponent<EventManager>();
        return manager;
    }

    static Dialog Lines(params string[] sentences)
    {
        var dialog = new GameObject("Dialog").AddComponent<Dialog>();
        dialog.sentences = sentences;
        return dialog;
    }

    /// <summary>
    /// The starter goes on the same object as the Dialog with the sentences, and is returned so the
    /// test can reach it.
    /// </summary>
    static T Starter<T>(params string[] sentences) where T : Component => Lines(sentences).gameObject.AddComponent<T>();

    string Shown => manager._dialogText.text;

    [Fact]
    public void TypesEachSentenceThenEndsIntoTheFadeIn()
    {
        Movement player = null;
        GameObject bubble = null, fade = null;
        Load(() =>
        {
            player = Player();
            bubble = new GameObject("Bubble") { tag = "DialogBubble" };
            fade = new GameObject("FadeIn");
            fade.AddComponent<NextScene>();
            fade.AddComponent<Animator>();
            fade.SetActive(false);
            Manager(withEvents: false).FadeIn = fade;
            Starter<OnStartStartDialog>("Hi, you", "Go").GetComponent<Dialog>()._sceneInEnd = 2;
        });
        // The first character is already shown once the scene has loaded, before any time passes.
        Assert.Equal("H", Shown);
        Assert.True(bubble.activeSelf);
        Assert.False(player._IsCanMoving);

        Host.Run(0.1f);
        Assert.Equal("Hi", Shown);
        Host.Run(0.2f);
        Assert.Equal("Hi,", Shown);
        Host.Run(0.3f); // five times longer after a comma
        Assert.Equal("Hi,", Shown);
        Host.Press(KeyCode.Return); // not while typing
        Host.Run(1);
        Assert.Equal("Hi, you", Shown);
        // Seven sounds, one per character of "Hi, you", comma and space included.
        Assert.Equal(7, manager._audio.Played.Count);

        Host.Press(KeyCode.Return);
        Host.Frame();
        Assert.Equal("G", Shown);
        Host.Run(0.2f);
        // Z, and not only Return, moves past the finished last sentence; that ends the dialog:
        // text cleared, bubble hidden, player free, and the fade-in shown with the Dialog's
        // _sceneInEnd of 2.
        Host.Press(KeyCode.Z);
        Host.Frame();
        Assert.Equal("", Shown);
        Assert.False(bubble.activeSelf);
        Assert.True(player._IsCanMoving);
        Assert.True(fade.activeSelf);
        Assert.Equal(2, fade.GetComponent<NextScene>().scene);
    }

    [Fact]
    public void TheSkipKeyShowsTheRestAndStillRunsItsEvents()
    {
        // The @v code sits past the skip point, yet the test expects its effect, an _audioChar of
        // 1, once the rest is shown at once.
        Load(() => { Manager(); Starter<OnStartStartDialog>("Hello @vworld"); });
        Host.Run(0.1f);
        Host.Press(KeyCode.RightShift);
        Host.Run(0.1f);
        Assert.Equal("Hello world", Shown);
        Assert.Equal(1, manager._audioChar);
        Assert.False(manager._isTyping);
    }

    [Fact]
    public void SpaceAdvancesOnlyWhenTheDialogPassesOnSpace()
    {
        // With _dialogPassOnSpace set, Return no longer moves on; only Space does.
        Load(() => { Manager()._dialogPassOnSpace = true; Starter<OnStartStartDialog>("A", "B"); });
        Host.Run(0.2f);
        Host.Press(KeyCode.Return);
        Host.Frame();
        Assert.Equal("A", Shown);
        Host.Press(KeyCode.Space);
        Host.Frame();
        Assert.Equal("B", Shown);
    }

    [Fact]
    public void EachStarterStartsItsDialog()
    {
        TriggerStartDialog trigger = null;
        AnimDelayStartDialog anim = null;
        TimelineDelayStartDialog timeline = null;
        IsPublicStartDialog once = null;
        Load(() =>
        {
            Manager(withEvents: false)._IsDialogEndScene = false;
            trigger = Starter<TriggerStartDialog>("Tom");
            anim = Starter<AnimDelayStartDialog>("Ann");
            anim.gameObject.AddComponent<Animator>();
            timeline = Starter<TimelineDelayStartDialog>("Tim");
            once = Starter<IsPublicStartDialog>("Ola");
        });
        var player = new GameObject("Player").AddComponent<Collider2D>();
        // A Collider2D on an object named Player stands in for the player walking in; after
        // leaving again and one frame, the trigger's object is gone.
        trigger.gameObject.SendMessage("OnTriggerEnter2D", player);
        Assert.Equal("T", Shown);
        trigger.gameObject.SendMessage("OnTriggerExit2D", player);
        Host.Frame();
        Assert.True(trigger == null);

        once.StartOnceDialog(); // a dialog runs
        Assert.Equal("T", Shown);
        // Once the running dialog ends, the same call starts the once-only dialog.
        manager.EndDialog();
        once.StartOnceDialog();
        Assert.Equal("O", Shown);

        anim.gameObject.SendMessage("AnimEnds");
        Assert.Equal("A", Shown);
        Assert.False(anim.GetComponent<Animator>().enabled);
        // Unlike the once-only starter, this one starts over the running "Ann" dialog, so the T
        // here comes from "Tim".
        timeline.gameObject.SendMessage("TimeLineEnds");
        Assert.Equal("T", Shown);
    }

    [Fact]
    public void EventCodesRunAndAreNotShown()
    {
        GameObject shown = null;
        Load(() =>
        {
            Manager();
            events._text = manager._dialogText;
            events._sprtRender = new GameObject("Picture").AddComponent<SpriteRenderer>();
            events._sprite = new[] { new Sprite("p0"), new Sprite("p1"), new Sprite("p2") };
            events._defaultPuctureIndex = 1;
            events._anim = new GameObject("Actor").AddComponent<Animator>();
            Set(events, "playableDirector", new GameObject("Timeline").AddComponent<PlayableDirector>());
            var icon = new GameObject("Icon");
            icon.AddComponent<Animator>();
            icon.AddComponent<Nightmare3Icon>();
            Set(events, "_icon", icon);
            Set(events, "_audioSource", events.gameObject.AddComponent<AudioSource>());
            Set(events, "_audioClip", new AudioClip("shot"));
            Set(events, "_MakeVisible", shown = new GameObject("Shown"));
            shown.SetActive(false);
            Player();
        });
        // Both sentences are all event codes except "Hi"; the codes of a sentence act as soon as
        // it starts and are never typed, so only H shows.
        manager.StartDialog(Lines("@s@I@N@M@S@T@V@E@p@tHi", "@v@P@A"));
        Assert.Equal("H", Shown);
        Assert.Equal(TextAnchor.UpperRight, manager._dialogText.alignment);
        Assert.Equal(2, manager._audioChar);
        Assert.Equal("p2", events._sprtRender.sprite.name);
        Assert.Contains("NextAnim", events._anim.Triggers);
        Assert.False(events._anim.enabled);
        Assert.Equal(PlayState.Playing, ((PlayableDirector)Get(events, "playableDirector")).state);
        Assert.True(shown.activeSelf);
        Assert.Equal(0, AudioListener.volume);
        Assert.True(Object.FindObjectOfType<Nightmare3Icon>()._ViktorCrazy);
        Assert.Equal("shot", events.GetComponent<AudioSource>().Played.Single().name);

        Host.Run(0.3f);
        Host.Press(KeyCode.Return);
        Host.Frame();
        Assert.Equal(TextAnchor.UpperLeft, manager._dialogText.alignment);
        Assert.Equal(1, manager._audioChar);
        // The default picture index of 1 set above brings back p1.
        Assert.Equal("p1", events._sprtRender.sprite.name);
        Assert.Contains("EndScene", events._anim.Triggers);
        // After the second sentence's codes have run, the dialog no longer counts as started.
        Assert.False(manager._IsDialogStarted);

        manager.StartDialog(Lines("@&"));
        // One frame after the @& sentence starts, the scene with number 1 is loaded.
        Host.Frame();
        Assert.Equal(1, Scene);
    }

    [Fact]
    public void TheInGameDialogTypesSkipsAndLoadsItsScene()
    {
        DialogManagerIngame ingame = null;
        Movement player = null;
        Load(() =>
        {
            player = Player();
            ingame = new GameObject("Ingame").AddComponent<DialogManagerIngame>();
            ingame._dialogText = Make<Text>();
            ingame._audio = ingame.gameObject.AddComponent<AudioSource>();
            ingame._typeAudio = Clips(9);
        });
        var dialog = Lines("Slow, text");
        dialog._sceneInEnd = 3;
        ingame.StartDialog(dialog);
        Assert.False(player._IsCanMoving);
        // Half a second types "Slow,", five characters.
        Host.Run(0.5f);
        Assert.Equal("Slow,", ingame._dialogText.text);
        // X is the skip key here: 0.6 s later the whole sentence is shown.
        Host.Press(KeyCode.X);
        Host.Run(0.6f);
        Assert.Equal("Slow, text", ingame._dialogText.text);
        Host.Press(KeyCode.Return);
        Host.Frame();
        Assert.True(player._IsCanMoving);
        // The scene of _sceneInEnd, 3, loads one frame after the player is freed.
        Host.Frame();
        Assert.Equal(3, Scene);
    }
}
