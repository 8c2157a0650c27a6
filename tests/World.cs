using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

// The engine stand-in is global state.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts from an empty world and builds its scene as build index 0.
public abstract class World
{
    protected World() => Host.Reset();

    protected static void Load(Action build, int index = 0)
    {
        Host.Scenes[index] = build;
        SceneManager.LoadScene(index);
        Host.Frame();
    }

    protected static int Scene => SceneManager.GetActiveScene().buildIndex;

    // Fills in a field as the editor would, whatever its access.
    protected static T Set<T>(T target, string field, object value)
    {
        target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(target, value);
        return target;
    }

    protected static object Get(object target, string field) =>
        target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).GetValue(target);

    // Runs frames until the condition holds, and fails when it never does.
    protected static void Until(Func<bool> done, float seconds = 400)
    {
        for (int i = 0; i < seconds * 50 && !done(); i++) Host.Frame();
        Assert.True(done());
    }

    protected static T Make<T>(string name = null) where T : Component => new GameObject(name ?? typeof(T).Name, typeof(RectTransform)).AddComponent<T>();
    // A dialog manager with its text, its source and three voices of three type sounds.
    protected static DialogManagerEvent Dialogs()
    {
        var dialogs = new GameObject("DialogManager").AddComponent<DialogManagerEvent>();
        dialogs._dialogText = Make<Text>();
        dialogs._audio = dialogs.gameObject.AddComponent<AudioSource>();
        dialogs._typeAudio = Clips(9);
        return dialogs;
    }

    protected static Movement Player()
    {
        var player = new GameObject("Player").AddComponent<Movement>();
        player.gameObject.AddComponent<Rigidbody2D>();
        return player;
    }

    protected static AudioClip[] Clips(int count) => Enumerable.Range(0, count).Select(i => new AudioClip("clip" + i)).ToArray();
}
