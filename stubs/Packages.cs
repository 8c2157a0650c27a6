// Stand-in for the Unity engine, not Unity's code: the timeline, post-processing and TextMesh Pro
// members that the game's scripts call, written from those callers. Nothing is played or drawn.
namespace UnityEngine.Playables
{
    public enum PlayState { Paused, Playing }

    public class PlayableDirector : Behaviour
    {
        public PlayState state { get; private set; }
        public void Play() => state = PlayState.Playing;
    }
}

namespace UnityEngine.Rendering.PostProcessing
{
    public class PostProcessVolume : Behaviour
    {
        public float weight { get; set; }
    }
}

namespace TMPro
{
    public class TextMeshProUGUI : UnityEngine.Behaviour
    {
        public string text { get; set; }
    }

    public class TMP_Dropdown : UnityEngine.Behaviour
    {
        public int value { get; set; }
    }
}
