// Stand-in for Unity's UI (UnityEngine, UnityEngine.UI, UnityEngine.EventSystems): the UI
// components as plain data, Button.onClick as a list of listeners, RectTransform sizes and
// CanvasGroup visibility. No layout engine and no drawing.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class RectTransform : Transform
    {
        public Vector2 sizeDelta;
        public Vector2 offsetMax;
        public Rect rect { get { return new Rect(-sizeDelta.x / 2, -sizeDelta.y / 2, sizeDelta.x, sizeDelta.y); } }
    }

    public class RectOffset
    {
        public int left, right, top, bottom;
    }

    public class CanvasGroup : Component
    {
        public float alpha = 1f;
        public bool interactable = true;
        public bool blocksRaycasts = true;
    }
}

namespace UnityEngine.Events
{
    public class UnityEvent
    {
        readonly List<Action> listeners = new List<Action>();
        public void AddListener(Action call) { listeners.Add(call); }
        public void Invoke() { foreach (Action a in listeners.ToArray()) a(); }
    }
}

namespace UnityEngine.EventSystems
{
    public class UIBehaviour : MonoBehaviour { }

    // The host's touch on a UI object: it calls the object's handlers as the EventSystem would.
    public class BaseEventData { }
    public class PointerEventData : BaseEventData { }
    public interface IPointerDownHandler { void OnPointerDown(PointerEventData eventData); }
    public interface IPointerUpHandler { void OnPointerUp(PointerEventData eventData); }

    public class EventSystem : UIBehaviour
    {
        GameObject selected;
        public void SetSelectedGameObject(GameObject selected, BaseEventData pointer) { this.selected = selected; }
    }
}

namespace UnityEngine.UI
{
    using UnityEngine.EventSystems;
    using UnityEngine.Events;

    public class Graphic : UIBehaviour
    {
        public Color color = Color.white;
    }

    public class Text : Graphic
    {
        public string text = string.Empty;
        public int fontSize = 14;
        public float lineSpacing = 1f;
        public bool resizeTextForBestFit;
        public float preferredHeight { get { return (text.Split('\n').Length) * fontSize * lineSpacing; } }
    }

    public class Image : Graphic
    {
        public Sprite sprite;
        public Sprite overrideSprite;
        public float fillAmount = 1f;
    }

    public class RawImage : Graphic
    {
        public Texture texture;
    }

    public class Selectable : UIBehaviour
    {
        public bool interactable = true;
    }

    // A tap on the button is onClick.Invoke(), which the host calls; a button that is not
    // interactable takes no tap (Press).
    public class Button : Selectable
    {
        public class ButtonClickedEvent : UnityEvent { }
        public ButtonClickedEvent onClick = new ButtonClickedEvent();
        public void Press() { if (interactable && isActiveAndEnabled) onClick.Invoke(); }
    }

    public class LayoutElement : UIBehaviour
    {
        public float minHeight, minWidth;
    }

    public class VerticalLayoutGroup : UIBehaviour
    {
        public float spacing;
        public RectOffset padding = new RectOffset();
    }

    public class ScrollRect : UIBehaviour
    {
        public float verticalNormalizedPosition = 1f;
    }
}
