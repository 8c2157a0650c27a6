/*
 * Base for the office tests: Open seeds the random numbers and loads a scene made by Build, which
 * fills the protected fields that derived tests then read and drive. After Open, SignIn feeds the
 * two input fields, Answer types one chat reply, and EndChat keeps replying until the chat reports
 * its end; Statuses reads the four system statuses. Build wires each script through its public
 * fields or by name through Set, and keeps the built objects in the fields above for the tests.
 * All helpers rely on those fields, so Open must come first.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Rendering.PostProcessing;
using UnityEngine.UI;

// Workday two's office, joined as its scene joins it: the four managers on one object, the sign-in,
// the main interface with its tagged icons and the four repair panels, the shared pop-up, the chat
// and the finale.
public abstract class Office : World
{
    /// <summary>
    /// One shared pointer event with nothing set, used for clicks.
    /// </summary>
    protected static readonly PointerEventData Pointer = new PointerEventData();
    protected WorkMngrDayTwo day;
    protected MngrMainGame game;
    protected WorkTwoMiniGames games;
    protected MngrMessanger chat;
    protected TypewriterEffect typer;
    protected GameObject enterName, enterPassword, warning, main, gameOver, popup, fadeIn;
    protected Image[] switches;
    protected ButtonReboot reboot;
    protected ButtonForCold cold;
    protected Mngr_SpawnerFile spawner;
    protected Folder_Script[] folders;
    protected PostProcessVolume effect;
    protected AudioSource crowd, music;

    protected void Open(bool enterScreen = true)
    {
        // Seeded before Load, so the random draws in the scene come out the same on each run.
        UnityEngine.Random.InitState(7);
        Load(() => Build(enterScreen));
    }

    protected void SignIn(string name = "Viktor", string password = "TB83h")
    {
        // Invoking onEndEdit acts as finishing an edit; the listeners added in Build pass the text
        // on to the day manager.
        day._usrname.onEndEdit.Invoke(name);
        day._passwrd.onEndEdit.Invoke(password);
    }

    // Off the main window, a click on the answer field, a letter key per letter, then Return.
    protected void Answer()
    {
        game.ChangeWindow(false);
        Host.Frame();
        typer.OnPointerClick(Pointer);
        // One Q press per character of the current target message, two for "ok".
        foreach (char _ in typer.targetText[typer.currentMessage])
        {
            Host.Press(KeyCode.Q);
            Host.Frame();
        }
        Host.Press(KeyCode.Return);
        Host.Frame();
    }

    protected void EndChat() => Until(() =>
    {
        // Each pass answers when the answer field waits for a reply, and the loop stops once the
        // chat reports its end scene.
        if (typer._IsAwnswerU) Answer();
        return chat._endScene;
    });

    /// <summary>
    /// Order: network, server, database, performance, the same order as the sprite sets and panels
    /// in Build.
    /// </summary>
    protected int[] Statuses => new[] { game._NetStatus, game._ServStatus, game._DBStatus, game._PerfStatus };

    static Sprite[] Sprites(string name, int count) => Enumerable.Range(0, count).Select(i => new Sprite(name + i)).ToArray();
    static GameObject UI(string name, GameObject parent, string tag = "Untagged")
    {
        var g = new GameObject(name, typeof(RectTransform)) { tag = tag };
        // A null parent puts the object at the root; false keeps its local position, rotation and
        // scale as set.
        g.transform.SetParent(parent?.transform, false);
        return g;
    }
    static T UI<T>(string name, GameObject parent, string tag = "Untagged") where T : Component => UI(name, parent, tag).AddComponent<T>();

    void Build(bool enterScreen)
    {
        var canvas = UI("Canvas", null);
        canvas.AddComponent<Canvas>();
        // At 0.01 scale, 100 canvas units span one world unit.
        canvas.transform.localScale = new Vector3(0.01f, 0.01f, 1);
        var office = new GameObject("Office");
        office.AddComponent<AudioSource>();
        day = office.AddComponent<WorkMngrDayTwo>();
        game = office.AddComponent<MngrMainGame>();
        games = office.AddComponent<WorkTwoMiniGames>();
        chat = office.AddComponent<MngrMessanger>();

        day._userAndPass = UI("UserAndPass", canvas);
        day._enterUsername = enterName = UI("EnterUsername", day._userAndPass);
        day._enterPassword = enterPassword = UI("EnterPassword", day._userAndPass);
        day._usrname = UI<InputField>("Username", enterName);
        day._passwrd = UI<InputField>("Password", enterPassword);
        day._usrname.onEndEdit.AddListener(day.InputUsername);
        day._passwrd.onEndEdit.AddListener(day.InputPassword);
        day._warning = warning = UI<Text>("Warning", day._userAndPass).gameObject;
        warning.SetActive(false);
        day._mainInterface = main = UI("MainInterface", canvas);
        // _Enterscren takes Open's enterScreen argument.
        day._Enterscren = enterScreen;

        gameOver = UI("GameOver", canvas);
        gameOver.SetActive(false);
        Set(game, "_gameOverPanel", gameOver);
        game._notification = popup = UI("Notification", canvas);
        popup.AddComponent<Animator>();
        UI<Text>("Name", popup);
        UI<Text>("Desc", popup);
        UI<Image>("Icon", popup);
        (game._netImg, game._ServImg, game._DBImg, game._PerfImg) = (Sprites("net", 3), Sprites("serv", 3), Sprites("db", 3), Sprites("perf", 3));
        // Three sprites per status, named net0 to net2 and so on; each status icon is tagged with
        // its own name.
        foreach (var tag in new[] { "NetIcon", "ServIcon", "DBIcon", "PerfIcon" }) UI<Image>(tag, main, tag);

        games._controlPanel = UI<Image>("ControlPanel", main).gameObject;
        games._WindowStatus = Sprites("window", 4);
        var panels = new[] { "Net", "Serv", "DB", "Perf" }.Select(n => UI(n + "Game", main)).ToArray();
        (games._NetGame, games._ServGame, games._DBGame, games._PerfGame) = (panels[0], panels[1], panels[2], panels[3]);
        games._sprtCom = new Sprite("broken");
        var working = new Sprite("working");
        // Eight switches in the network panel, tagged comutators, each starting with the shared
        // working sprite, which is also its own _sprt; _sprtCom is the broken one.
        switches = Enumerable.Range(0, 8).Select(i =>
        {
            var image = UI<Image>("Switch" + i, panels[0], "comutators");
            image.sprite = image.gameObject.AddComponent<comutatorScript>()._sprt = working;
            return image;
        }).ToArray();

        games._bttnForCold = cold = UI<ButtonForCold>("Cooling", panels[1]);
        cold._text = UI<Text>("Temperature", panels[1]);
        cold._serverSprite = UI<Image>("Server", panels[1]);
        cold.servImage = Sprites("server", 3);

        // The database panel's file area, tagged clampedUI, is 400 × 300 and is the spawner's
        // spawn panel.
        var area = UI("Files", panels[2], "clampedUI");
        ((RectTransform)area.transform).sizeDelta = new Vector2(400, 300);
        // The file template is built with no parent and made into the spawner's prefab.
        var file = UI<Image>("File", null).gameObject;
        file.AddComponent<Collider2D>();
        file.AddComponent<Files_script>();
        ((RectTransform)file.transform).sizeDelta = new Vector2(40, 40);
        games.mngr_SpawnerFile = spawner = UI<Mngr_SpawnerFile>("Spawner", panels[2]);
        spawner.prefab = Host.Prefab(file);
        spawner.spawnPanel = (RectTransform)area.transform;
        spawner._fileColor = Sprites("file", 3);
        folders = Enumerable.Range(0, 3).Select(i => UI<Folder_Script>("Folder" + i, panels[2])).ToArray();
        // Folder types 0, 1 and 2, as many as the three file sprites.
        for (int i = 0; i < 3; i++) folders[i]._folderType = i;

        games._statusLine = UI<Text>("StatusLine", panels[3]).gameObject.AddComponent<LogEventButtons>();
        games._buttonScript = reboot = UI<ButtonReboot>("Reboot", panels[3]);
        // _holdDuration takes the status line's LogEventButtons script.
        reboot._holdDuration = games._statusLine;

        // The chat bubble template, with its text and two sprites, becomes the chat's message
        // prefab.
        var bubble = UI<Image>("Message", null).gameObject;
        var message = bubble.AddComponent<MessageBubble>();
        message.backgroundRect = (RectTransform)bubble.transform;
        message.textComponent = UI<Text>("Text", bubble);
        Set(message, "sprites", Sprites("bubble", 2));
        Set(chat, "_prefabMessage", Host.Prefab(bubble));
        Set(chat, "_notification", popup);
        Set(chat, "_sprite", new Sprite("chat"));
        Set(chat, "_rectTransform", UI("Chat", main).transform);
        Set(chat, "_historyMessage", new[] { "Hi Viktor", "Check the servers" });
        Set(chat, "_finaleSentence", "Good night");
        typer = UI<TypewriterEffect>("Answer", main);
        typer.displayText = UI<Text>("AnswerText", main);
        // Two answers, "ok" then "done", so Answer presses two keys, then four.
        typer.targetText = new[] { "ok", "done" };

        var finale = new GameObject("Finale").AddComponent<OnWorkDayTwoMusicMngr>();
        Set(chat, "_audioMngr", finale);
        Set(finale, "_camera", effect = finale.gameObject.AddComponent<PostProcessVolume>());
        Set(finale, "_audioPeople", crowd = new GameObject("Crowd").AddComponent<AudioSource>());
        Set(finale, "_audioMusic", music = new GameObject("Music").AddComponent<AudioSource>());
        Set(finale, "_fadeIn", fadeIn = new GameObject("FadeIn"));
        // FadeIn starts hidden, so a test can see the finale show it.
        fadeIn.SetActive(false);
    }
}
