// Plays the host's part, as Unity would: reads dialog sentences from standard input, one a line
// (event codes such as @v allowed), builds a scene with a DialogManagerEvent, an EventManager and a
// Dialog that an OnStartStartDialog starts, runs frames, presses Return whenever a sentence has
// finished typing and prints each sentence as the dialog text shows it then.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

var sentences = new List<string>();
for (string line; (line = Console.ReadLine()) != null;) sentences.Add(line);

DialogManagerEvent manager = null;
Host.Scenes[0] = () =>
{
    var box = new GameObject("DialogText", typeof(RectTransform));
    var text = box.AddComponent<Text>();
    manager = new GameObject("DialogManager").AddComponent<DialogManagerEvent>();
    manager._dialogText = text;
    manager._audio = manager.gameObject.AddComponent<AudioSource>();
    // Three voices, three type sounds each.
    manager._typeAudio = Enumerable.Range(0, 9).Select(i => new AudioClip("type" + i)).ToArray();
    manager._IsCastScene = true;
    manager._IsDialogEndScene = false;
    new GameObject("EventManager").AddComponent<EventManager>()._text = text;
    var dialog = new GameObject("Dialog");
    dialog.AddComponent<Dialog>().sentences = sentences.ToArray();
    dialog.AddComponent<OnStartStartDialog>();
};

SceneManager.LoadScene(0);
Host.Frame();
while (manager._IsDialogStarted)
{
    if (!manager._isTyping)
    {
        Console.WriteLine(manager._dialogText.text);
        Host.Press(KeyCode.Return);
    }
    Host.Frame();
}
