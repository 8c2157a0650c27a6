/*
 * Drives the office scene through sign-in, the fault loop, its four repair minigames, the chat and
 * the finale. Each test starts with Open, and most then call SignIn before acting. Tests fire UI
 * callbacks and component methods directly, reach scene objects through base-class fields such as
 * game, games, chat and typer, and advance simulated time with Host.Run or Until. Statuses is read
 * as four fault levels in the order network, server, database, peripherals, and the index tables
 * in these tests follow that order.
 */
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class OfficeTests : Office
{
    [Fact]
    public void SignInOpensTheMainInterfaceAndStartsTheLoopAndTheChat()
    {
        Open();
        Assert.True(enterName.activeInHierarchy);
        Assert.False(main.activeSelf);
        // Invoking onEndEdit runs the name field's submit handler without any keyboard input, and
        // the password screen only shows once the name has been submitted.
        day._usrname.onEndEdit.Invoke("Viktor");
        Assert.False(enterName.activeSelf);
        Assert.True(enterPassword.activeInHierarchy);
        day._passwrd.onEndEdit.Invoke("TB83h");
        Assert.True(main.activeSelf);
        Assert.False(day._userAndPass.activeSelf);
        Assert.True(typer._IsAwnswerU); // the first chat message came
        // The second argument bounds the wait in seconds, so the first fault must arrive within
        // about ten seconds of sign-in.
        Until(() => Statuses.Sum() > 0, 10.1f);
    }

    [Fact]
    public void WithoutTheEnterScreenTheGameStartsAtOnce()
    {
        Open(enterScreen: false);
        Assert.True(main.activeSelf);
        Assert.False(day._userAndPass.activeSelf);
        Assert.True(typer._IsAwnswerU);
    }

    [Theory]
    [InlineData("Viktor", "wrong", "Не правильный пользователь или пароль, повторите попытку!")]
    [InlineData("VANAT", "TB83h", "Ванат? Чувак ты кажется игры перепутал...")]
    [InlineData("вилльям", "x", "Тот самый \"Агент\", хах...")]
    public void AWrongSignInWarnsAndGoesBackToTheName(string name, string password, string expected)
    {
        Open();
        // Each case pairs a name and password with the exact warning text, and in every case the
        // flow returns to the name screen with the main interface still hidden.
        SignIn(name, password);
        Assert.Equal(expected, warning.GetComponent<Text>().text);
        Assert.True(warning.activeSelf);
        Assert.True(enterName.activeSelf);
        Assert.False(enterPassword.activeSelf);
        Assert.False(main.activeSelf);
    }

    [Fact]
    public void FaultsRaiseStatusesUntilAllFourAtTwoEndTheGame()
    {
        Open();
        SignIn();
        game.ChangeWindow(false);
        // Together with the next wait, this pins the first fault to between 9.9 and 10.1 seconds
        // of run time.
        Host.Run(9.9f);
        Assert.Equal(0, Statuses.Sum());
        Until(() => Statuses.Sum() > 0, 0.2f);
        Assert.Equal("Managmment System", popup.transform.Find("Name").GetComponent<Text>().text);
        Assert.Contains("NewCall", popup.GetComponent<Animator>().Triggers);
        // Only one fault exists at this point, so IndexOf finds the single status at level 1, and
        // that index selects both the sprite pair and the icon tag; index 2, for example, picks
        // game._DBImg and the DBIcon tag.
        int broken = System.Array.IndexOf(Statuses, 1);
        var sprites = new[] { game._netImg, game._ServImg, game._DBImg, game._PerfImg }[broken];
        var icon = GameObject.FindGameObjectWithTag(new[] { "NetIcon", "ServIcon", "DBIcon", "PerfIcon" }[broken]).GetComponent<Image>();
        // Sprite 1 of the pair shows while the part is broken, and sprite 0 shows after
        // RepairComplete.
        Assert.Same(sprites[1], icon.sprite);
        game.RepairComplete(broken);
        Assert.Equal(0, Statuses.Sum());
        Assert.Same(sprites[0], icon.sprite);

        // Checked on every frame, so the game-over screen must appear exactly when all four
        // statuses reach 2 and never earlier, within Until's default of 400 seconds.
        Until(() =>
        {
            Assert.Equal(Statuses.All(s => s == 2), gameOver.activeSelf);
            return gameOver.activeSelf;
        });
        // Game over freezes time at timeScale 0, and RestartScene needs one frame before time, the
        // screen and the statuses are back to their start.
        Assert.Equal(0, Time.timeScale);
        game.RestartScene();
        Host.Frame();
        Assert.Equal(1, Time.timeScale);
        Assert.False(gameOver.activeSelf);
        Assert.Equal(0, Statuses.Sum());
    }

    [Fact]
    public void NoFaultAndNoGameOverOnceTheChatHasEnded()
    {
        Open();
        SignIn();
        EndChat();
        // Statuses are sampled after 30 seconds and must be identical 300 seconds later, so
        // neither a new fault nor an escalation is allowed once the chat is over.
        Host.Run(30);
        var after = Statuses;
        Host.Run(300);
        Assert.Equal(after, Statuses);
        Assert.False(gameOver.activeSelf);
    }

    [Fact]
    public void ClickingEveryBrokenSwitchRepairsTheNetwork()
    {
        Open();
        SignIn();
        Until(() => game._NetStatus > 0);
        // A switch counts as broken while it shows games._sprtCom.
        var broken = switches.Where(s => s.sprite == games._sprtCom).ToList();
        Assert.NotEmpty(broken);
        // All broken switches but the first are clicked, so the status must stay raised until that
        // last one is clicked.
        foreach (var s in broken.Skip(1)) s.GetComponent<comutatorScript>().OnPointerClick(Pointer);
        Assert.True(game._NetStatus > 0); // one switch is still broken
        broken[0].GetComponent<comutatorScript>().OnPointerClick(Pointer);
        Assert.Equal(0, game._NetStatus);
        Assert.DoesNotContain(switches, s => s.sprite == games._sprtCom);
    }

    [Fact]
    public void CoolingTheServerBelow55RepairsIt()
    {
        Open();
        SignIn();
        Until(() => game._ServStatus > 0);
        float heat = cold._temperature;
        // The starting temperature depends on the fault level: 75 to 84 at level 1, and 95 to 104
        // at level 2.
        Assert.InRange(heat, game._ServStatus == 1 ? 75 : 95, game._ServStatus == 1 ? 84 : 104);
        Assert.Same(cold.servImage[game._ServStatus], cold._serverSprite.sprite);
        games.ServerGame();
        cold.TempDrop();
        // Each TempDrop lowers the temperature by 2, so starting from 80 it takes 13 drops to
        // reach 54, the first value below 55.
        Assert.Equal(heat - 2, cold._temperature);
        while (cold._temperature >= 55) cold.TempDrop();
        Assert.Equal("Temp is fine!", cold._text.text);
        Assert.Same(cold.servImage[0], cold._serverSprite.sprite);
        Assert.Equal(0, game._ServStatus);
    }

    [Fact]
    public void FilesDroppedOnTheirFoldersRepairTheDatabase()
    {
        Open();
        SignIn();
        Until(() => game._DBStatus > 0);
        games.DataBaseGame();
        var tags = new[] { "blueFile", "greenFile", "redFile" };
        var file = spawner._files[0];
        var drag = file.GetComponent<Files_script>();
        int folder = System.Array.IndexOf(tags, file.tag);
        // Touch imitates a physics contact by sending OnTriggerStay2D, with the file's collider,
        // to the folder at the given index. A file's position in tags is the index of its matching
        // folder.
        void Touch(GameObject f, int type) => folders[type].gameObject.SendMessage("OnTriggerStay2D", f.GetComponent<Collider2D>());

        drag.OnBeginDrag(Pointer);
        // The oversized delta pushes the file far to the right, so the position checked next is
        // the clamp limit and not the delta.
        drag.OnDrag(new UnityEngine.EventSystems.PointerEventData { delta = new Vector2(10000, 0) });
        Assert.Equal(1.8f, file.transform.position.x, 3); // (400 / 2 - 40 / 2) at the canvas scale
        // Touching the right folder while the file is still dragged, and the wrong folder after
        // release, must both leave the file in place.
        Touch(file, folder);
        drag.OnEndDrag(Pointer);
        Touch(file, (folder + 1) % 3);
        Host.Frame();
        Assert.True(file != null); // still held, then dropped on the wrong folder

        // Every remaining spawned file is touched to its own folder. After one frame they are all
        // gone and the database fault is cleared.
        foreach (var f in spawner._files.ToList()) Touch(f, System.Array.IndexOf(tags, f.tag));
        Host.Frame();
        Assert.True(file == null);
        Assert.Empty(spawner._files);
        Assert.Equal(0, game._DBStatus);
    }

    [Fact]
    public void HoldingRebootLongEnoughRepairsThePeripherals()
    {
        Open();
        SignIn();
        Until(() => game._PerfStatus > 0);
        var line = games._statusLine.GetComponent<Text>();
        Assert.Equal("Pls REBOOT drivers", line.text);
        games.PerefialGame();
        // A one-second hold shows the elapsed seconds as the status text, parsed here in the
        // current culture. Releasing early shows the required hold time and leaves the fault in
        // place.
        reboot.OnPointerDown(Pointer);
        Host.Run(1);
        Assert.InRange(float.Parse(line.text, CultureInfo.CurrentCulture), 0.9f, 1.1f);
        reboot.OnPointerUp(Pointer);
        Assert.Equal($"Need pressed: {reboot._needToPressedSec} sec", line.text);
        Assert.True(game._PerfStatus > 0);

        reboot.OnPointerDown(Pointer);
        // A hold of 10.1 seconds is long enough to clear the fault.
        Host.Run(10.1f);
        reboot.OnPointerUp(Pointer);
        Assert.Equal("Device stat: OK", line.text);
        Assert.Equal(0, game._PerfStatus);
    }

    [Fact]
    public void EachRepairPanelShowsAloneWithItsSprite()
    {
        Open(enterScreen: false);
        var panels = new[] { games._NetGame, games._ServGame, games._DBGame, games._PerfGame };
        var show = new System.Action[] { games.NetworkGame, games.ServerGame, games.DataBaseGame, games.PerefialGame };
        // Each show method must leave only its own panel active and set the control panel sprite
        // to the _WindowStatus entry at the same index.
        for (int i = 0; i < 4; i++)
        {
            show[i]();
            Assert.Equal(i, System.Array.FindIndex(panels, p => p.activeSelf));
            Assert.Single(panels, p => p.activeSelf);
            Assert.Same(games._WindowStatus[i], games._controlPanel.GetComponent<Image>().sprite);
        }
    }

    [Fact]
    public void ChatStacksBubblesTakesTheAnswerAndEnds()
    {
        Open();
        SignIn();
        // Get reads the private _currentMessage field through reflection, giving the newest
        // bubble.
        var first = (RectTransform)Get(chat, "_currentMessage");
        Assert.Equal("Hi Viktor", first.GetComponent<MessageBubble>().textComponent.text);
        // Incoming bubbles sit at x -120 and the player's answer at 120, and each new bubble sits
        // more than 13 units below the one before.
        Assert.Equal(-120, first.anchoredPosition.x);
        Assert.Equal("Messanger", popup.transform.Find("Name").GetComponent<Text>().text);
        Assert.Equal("Hi Viktor", popup.transform.Find("Desc").GetComponent<Text>().text);

        Answer();
        var second = (RectTransform)Get(chat, "_currentMessage");
        Assert.Equal("ok", second.GetComponent<MessageBubble>().textComponent.text);
        Assert.Equal(120, second.anchoredPosition.x);
        Assert.True(second.anchoredPosition.y < first.anchoredPosition.y - 13);
        Assert.Equal(28, ((RectTransform)Get(chat, "_rectTransform")).anchoredPosition.y); // scrolled by two lines

        EndChat();
        // One frame after EndChat, the newest bubble holds the closing message.
        Host.Frame();
        Assert.Equal("Good night", ((RectTransform)Get(chat, "_currentMessage")).GetComponent<MessageBubble>().textComponent.text);
    }

    [Fact]
    public void TheFinaleFadesTheSoundThenShowsTheFadeIn()
    {
        Open();
        SignIn();
        EndChat();
        Host.Run(1);
        // One second into the finale the effect weight has begun to rise. The wait then allows up
        // to 100 seconds for full weight, crowd volume down to 0.1 and music pitch down to 0.65.
        Assert.True(effect.weight > 0);
        Until(() => effect.weight >= 1 && crowd.volume <= 0.1f && music.pitch <= 0.65f, 100);
        // The fade-in must appear between 9.8 and 10.1 seconds after those targets are met.
        Host.Run(9.8f);
        Assert.False(fadeIn.activeSelf);
        Host.Run(0.3f);
        Assert.True(fadeIn.activeSelf);
    }
}
