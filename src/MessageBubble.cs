/*
 * Chat bubble sizing and lifetime. SetText fills the text, picks the bot or user sprite and pivot
 * side, fits the width up to 230 units and wraps longer text. Update destroys the bubble once it
 * has risen high enough.
 */
using UnityEngine;
using UnityEngine.UI;

public class MessageBubble : MonoBehaviour
{
    public Text textComponent;
    public RectTransform backgroundRect;

    [SerializeField] Sprite[] sprites;

    private RectTransform _rectTransformMessage;
    private Image _image;

    private void Awake()
    {
        _image = GetComponent<Image>();
        _rectTransformMessage = GetComponent<RectTransform>();
    }

    public void SetText(string message, bool _IsBot)
    {
        
        textComponent.text = message;
        
        // Force update text size
        LayoutRebuilder.ForceRebuildLayoutImmediate(textComponent.rectTransform);
        LayoutRebuilder.ForceRebuildLayoutImmediate(backgroundRect);
        Canvas.ForceUpdateCanvases();

        // Get preferred size based on text
        float maxWidth = 230f;
        float preferredWidth = LayoutUtility.GetPreferredWidth(textComponent.rectTransform);

        if (_IsBot)
        {
            _image.sprite = sprites[0];
            // A pivot on the left edge for bot messages and on the right edge for user messages
            // makes the bubble grow away from its own side.
            backgroundRect.pivot = new Vector2(0, 0.5f);
            
        }
        else
        {
            _image.sprite = sprites[1];
            backgroundRect.pivot = new Vector2(1, 0.5f);

        }

        // Short text gets its exact width, for example 150. Text wider than 230, for example 400,
        // is fixed at 230, and its height is read again after wrapping.
        if (preferredWidth < maxWidth)
        {
            textComponent.rectTransform.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, preferredWidth);
        }
        else
        {
            // Word wrap
            textComponent.rectTransform.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, maxWidth);
            float preferredHeight = LayoutUtility.GetPreferredHeight(textComponent.rectTransform);
            textComponent.rectTransform.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, preferredHeight);
        }

        // This second rebuild applies the new text size to the background.
        LayoutRebuilder.ForceRebuildLayoutImmediate(textComponent.rectTransform);
        LayoutRebuilder.ForceRebuildLayoutImmediate(backgroundRect);

        float height = LayoutUtility.GetPreferredHeight(backgroundRect);

    }

    private void Update()
    {
        _rectTransformMessage.TransformPoint(_rectTransformMessage.pivot);
        // When the world y of the rect's centre reaches 2.5, the bubble is destroyed, so messages
        // pushed up past that height are removed.
        if (_rectTransformMessage.TransformPoint(_rectTransformMessage.rect.center).y >= 2.5)
        {
            Destroy(gameObject);
        }

    }
}
