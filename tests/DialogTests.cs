using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class DialogTests : World
{
    DialogManagerEvent manager;
    Movement player;
    GameObject bubble, fade;

    void Build(params string[] sentences)
    {
        player = new GameObject("Player").AddComponent<Movement>();
        player.gameObject.AddComponent<Rigidbody2D>();
        bubble = new GameObject("Bubble") { tag = "DialogBubble" };
        fade = new GameObject("FadeIn");
        fade.AddComponent<NextScene>();
        fade.AddComponent<Animator>();
        fade.SetActive(false);
        manager = new GameObject("DialogManager").AddComponent<DialogManagerEvent>();
        manager._dialogText = Make<Text>();
        manager._audio = manager.gameObject.AddComponent<AudioSource>();
        manager._typeAudio = Clips(9);
        manager.FadeIn = fade;
        var dialog = new GameObject("Dialog").AddComponent<Dialog>();
        dialog.sentences = sentences;
        dialog._sceneInEnd = 2;
        dialog.gameObject.AddComponent<OnStartStartDialog>();
    }

    [Fact]
    public void TypesEachSentenceThenEndsIntoTheFadeIn()
    {
        Load(() => Build("Hi, you", "Go"));
        Text text = manager._dialogText;
        Assert.Equal("H", text.text);
        Assert.True(bubble.activeSelf);
        Assert.False(player._IsCanMoving);

        Host.Run(0.1f);
        Assert.Equal("Hi", text.text);
        Host.Run(0.2f);
        Assert.Equal("Hi,", text.text);
        Host.Run(0.3f); // five times longer after a comma
        Assert.Equal("Hi,", text.text);
        Host.Press(KeyCode.Return); // not while typing
        Host.Run(1);
        Assert.Equal("Hi, you", text.text);
        Assert.Equal(7, manager._audio.Played.Count);

        Host.Press(KeyCode.Return);
        Host.Frame();
        Assert.Equal("G", text.text);
        Host.Run(0.2f);
        Host.Press(KeyCode.Return);
        Host.Frame();
        Assert.Equal("", text.text);
        Assert.False(bubble.activeSelf);
        Assert.True(player._IsCanMoving);
        Assert.True(fade.activeSelf);
        Assert.Equal(2, fade.GetComponent<NextScene>().scene);
    }
}
