/*
 * Builds small scenes from single components and checks the menu, the fade between scenes, player
 * movement and a sequence of visitors released by passwords. Each scene is set up through Load,
 * which registers a build step for a build index, loads that index and runs one frame. Time, input
 * axes and key presses come from Host, so each check is tied to a known number of simulated
 * seconds.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class SceneTests : World
{
    [Fact]
    public void MenuPlayLoadsTheNextSceneAndExitQuits()
    {
        MainMenu menu = null;
        // The menu is loaded as build index 3, and Play is expected to load index 4. After one
        // frame the menu object compares equal to null.
        Load(() => menu = new GameObject("Menu").AddComponent<MainMenu>(), 3);
        menu.Exit();
        Assert.True(Host.QuitAsked);
        menu.Play();
        Host.Frame();
        Assert.Equal(4, Scene);
        Assert.True(menu == null);
    }

    [Fact]
    public void TheFadeSetsItsSpeedPlaysItsSoundAndChangesScene()
    {
        NextScene fade = null;
        Load(() =>
        {
            fade = new GameObject("FadeIn").AddComponent<NextScene>();
            fade.gameObject.AddComponent<Animator>();
            // These fields are set inside the build step, so the speed has already reached
            // _anim.speed by the time Load returns.
            fade._animSpeed = 2;
            fade.scene = 5;
        });
        Assert.Equal(2, fade._anim.speed);
        fade.gameObject.SendMessage("playSound"); // no source: nothing
        fade.audioSource = fade.gameObject.AddComponent<AudioSource>();
        fade.gameObject.SendMessage("playSound");
        Assert.True(fade.audioSource.isPlaying);
        // changeScene loads the index stored in scene, and the change shows after one frame.
        fade.gameObject.SendMessage("changeScene");
        Host.Frame();
        Assert.Equal(5, Scene);
    }

    [Fact]
    public void WalkingMovesFlipsAnimatesAndStops()
    {
        Movement walker = null;
        Load(() =>
        {
            walker = Player();
            walker.gameObject.AddComponent<Animator>();
            walker._speed = 2;
            walker._steps = walker.gameObject.AddComponent<AudioSource>();
            walker._playerSounds = Clips(2);
        });
        var body = walker.transform;
        var animator = walker.GetComponent<Animator>();
        // With _speed 2, half a second of input moves the body 1 unit left. The vertical axis is
        // ignored while _4Moves is off, so y stays 0.
        Host.Axis("Horizontal", -1);
        Host.Axis("Vertical", 1);
        Host.Run(0.52f); // FixedUpdate uses the axes read in the frame before
        Assert.Equal(-1, body.position.x, 3);
        Assert.Equal(0, body.position.y); // x only
        // Moving left flips the body by setting localScale.x to -1.
        Assert.Equal(-1, body.localScale.x);
        Assert.True(animator.GetBool("gotowalk"));

        walker._4Moves = true;
        Host.Run(0.5f);
        Assert.Equal(1, body.position.y, 3);
        // With _IsCanMoving false the body stays at y 1 and the gotowalk flag is cleared.
        walker._IsCanMoving = false;
        Host.Run(0.5f);
        Assert.Equal(1, body.position.y, 3);
        Assert.False(animator.GetBool("gotowalk"));

        // Steps plays exactly one clip, and the test expects it to be clip0 of the two.
        walker.gameObject.SendMessage("Steps");
        Assert.Equal("clip0", walker._steps.Played.Single().name);
    }

    [Fact]
    public void VisitorsLeaveOnTheirPasswordAndTheLastBringsTheFadeIn()
    {
        Animator[] visitors = null;
        InputField field = null;
        GameObject bubble = null, fade = null;
        Load(() =>
        {
            // The bubble is given the DialogBubble tag, and each visitor's object is named after
            // its own password.
            bubble = new GameObject("Bubble") { tag = "DialogBubble" };
            Dialogs()._IsDialogEndScene = false;
            visitors = new[] { "anna", "boris" }.Select(password =>
            {
                var visitor = new GameObject(password).AddComponent<Animator>();
                visitor.States["Appear"] = "Appear";
                visitor.States["goOut"] = "GoOut";
                visitor.gameObject.AddComponent<CharacterPass>().password = password;
                visitor.gameObject.AddComponent<Dialog>().sentences = new[] { "Hi" };
                visitor.gameObject.AddComponent<AnimDelayStartDialog>()._disableAnimator = false;
                return visitor;
            }).ToArray();
            var day = new GameObject("Manager").AddComponent<ManagerWorkdayOne>();
            Set(day, "characters", visitors.Select(v => v.gameObject).ToArray());
            day.dialogBubble = bubble;
            day._FadeIn = fade = new GameObject("FadeIn");
            fade.SetActive(false);
            var input = new GameObject("Input").AddComponent<PlayerInputHandler>();
            input.managerWorkdayOne = day;
            input.playerInputField = field = Make<InputField>();
        });
        // Submit sets the text, presses Return, fires onEndEdit and then runs a frame, so the
        // handler sees both the key and the text.
        void Submit(string text)
        {
            field.text = text;
            Host.Press(KeyCode.Return);
            field.onEndEdit.Invoke(text);
            Host.Frame();
        }

        // Only the first visitor appears at load, and its AnimEnds message opens the dialog
        // bubble.
        Assert.Equal(new[] { "Appear" }, visitors[0].Triggers);
        Assert.Empty(visitors[1].Triggers);
        visitors[0].gameObject.SendMessage("AnimEnds");
        Assert.True(bubble.activeSelf);
        // Another visitor's password is rejected and the field is cleared. The matching one
        // triggers goOut, hides the bubble and brings in the next visitor within a second.
        Submit("boris");
        Assert.Equal("", field.text);
        Assert.DoesNotContain("goOut", visitors[0].Triggers);
        Submit("anna");
        Assert.Contains("goOut", visitors[0].Triggers);
        Assert.False(bubble.activeSelf);
        Host.Run(1);
        Assert.Equal(new[] { "Appear" }, visitors[1].Triggers);

        visitors[1].gameObject.SendMessage("AnimEnds");
        // Once the last visitor has been answered, the fade-in object becomes active within one
        // second.
        Submit("boris");
        Host.Run(1);
        Assert.True(fade.activeSelf);
    }
}
