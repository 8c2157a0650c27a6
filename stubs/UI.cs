// Stand-in for the Unity engine, not Unity's code: the UI, event-system and event types that the
// game's scripts call, written from those callers. Nothing is drawn; the host
// sends pointer events by calling the handlers and submits an InputField through onEndEdit.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Events;

namespace UnityEngine
{
    public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }
}

namespace UnityEngine.UI
{
    public class Graphic : Behaviour
    {
        public Color color { get; set; } = new Color(1, 1, 1, 1);
        public bool raycastTarget { get; set; } = true;
        public RectTransform rectTransform => GetComponent<RectTransform>();
    }

    public class Text : Graphic
    {
        string _text = "";
        public string text { get => _text; set => _text = value ?? ""; }
        public TextAnchor alignment { get; set; }
        public int fontSize { get; set; } = 14;
    }

    public class Image : Graphic
    {
        public Sprite sprite { get; set; }
    }

    public class InputField : Behaviour
    {
        public class SubmitEvent : UnityEvent<string> { }
        string _text = "";
        public string text { get => _text; set => _text = value ?? ""; }
        public SubmitEvent onEndEdit { get; } = new SubmitEvent();
        public void ActivateInputField() { }
        public void Select() { }
    }

    public static class LayoutRebuilder
    {
        public static void ForceRebuildLayoutImmediate(RectTransform layoutRoot) { }
    }

    // Measures the Text on the rect, else the first Text beneath it, as monospaced text: a character
    // is half the font size wide and a line the font size high. Lines wrap at the Text's own width
    // when it has one and a longer line would not fit.
    public static class LayoutUtility
    {
        public static float GetPreferredWidth(RectTransform rect)
        {
            var t = TextOf(rect);
            return t == null ? 0 : t.text.Split('\n').Max(line => line.Length) * t.fontSize / 2f;
        }

        public static float GetPreferredHeight(RectTransform rect)
        {
            var t = TextOf(rect);
            if (t == null) return 0;
            float width = t.rectTransform.rect.width;
            int perLine = width > 0 ? Math.Max(1, (int)(width / (t.fontSize / 2f) + 1e-4)) : int.MaxValue;
            return t.text.Split('\n').Sum(line => Math.Max(1, line.Length / perLine + (line.Length % perLine > 0 ? 1 : 0))) * t.fontSize;
        }

        static Text TextOf(RectTransform rect) => rect.gameObject.Tree().Select(g => g.GetComponent<Text>()).FirstOrDefault(t => t != null);
    }
}

namespace UnityEngine.EventSystems
{
    public class PointerEventData
    {
        public Vector2 delta { get; set; }
    }

    public interface IPointerClickHandler { void OnPointerClick(PointerEventData eventData); }
    public interface IPointerDownHandler { void OnPointerDown(PointerEventData eventData); }
    public interface IPointerUpHandler { void OnPointerUp(PointerEventData eventData); }
    public interface IBeginDragHandler { void OnBeginDrag(PointerEventData eventData); }
    public interface IDragHandler { void OnDrag(PointerEventData eventData); }
    public interface IEndDragHandler { void OnEndDrag(PointerEventData eventData); }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction<T0>(T0 arg0);

    public class UnityEvent<T0>
    {
        readonly List<UnityAction<T0>> listeners = new List<UnityAction<T0>>();
        public void AddListener(UnityAction<T0> call) => listeners.Add(call);
        public void Invoke(T0 arg0) => listeners.ToList().ForEach(call => call(arg0));
    }
}
