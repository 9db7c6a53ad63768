// Stand-in for Unity's UI (Canvas, CanvasGroup, UnityEngine.UI, UnityEngine.EventSystems): plain components that
// hold what the game's scripts set; nothing is drawn, so the UI raycast finds nothing.
using System;
using System.Collections.Generic;
using UnityEngine.EventSystems;

namespace UnityEngine
{
    public enum RenderMode { ScreenSpaceOverlay, ScreenSpaceCamera, WorldSpace }

    public sealed class Canvas : Behaviour
    {
        public RenderMode renderMode { get; set; }
        public int sortingOrder { get; set; }
    }

    public sealed class CanvasGroup : Behaviour
    {
        public float alpha { get; set; } = 1f;
    }
}

namespace UnityEngine.UI
{
    public sealed class CanvasScaler : Behaviour { }

    public sealed class GraphicRaycaster : Behaviour { }

    public class Graphic : Behaviour
    {
        public virtual Color color { get; set; } = Color.white;
        public RectTransform rectTransform => (RectTransform)transform;
    }

    public class Image : Graphic
    {
        public enum Type { Simple, Sliced, Tiled, Filled }

        public Sprite sprite { get; set; }
        public Type type { get; set; }
        public float pixelsPerUnitMultiplier { get; set; } = 1f;
    }

    public sealed class Mask : Behaviour
    {
        public bool showMaskGraphic { get; set; } = true;
    }

    public sealed class Button : Behaviour, IPointerClickHandler
    {
        public sealed class ButtonClickedEvent
        {
            private readonly List<Action> listeners = new List<Action>();
            public void AddListener(Action call) => listeners.Add(call);
            public void Invoke() => listeners.ForEach(call => call());
        }

        public ButtonClickedEvent onClick { get; } = new ButtonClickedEvent();

        /// <summary>
        /// Invokes every listener on any click; Unity's Button first requires the left button and
        /// an active, interactable button.
        /// </summary>
        public void OnPointerClick(PointerEventData eventData) => onClick.Invoke();
    }

    public sealed class Slider : Behaviour
    {
        private float current;
        /// <summary>
        /// Clamps to a fixed 0..1 and raises no event; Unity's Slider clamps to its
        /// minValue..maxValue and fires onValueChanged.
        /// </summary>
        public float value { get => current; set => current = Mathf.Clamp01(value); }
    }
}

namespace UnityEngine.EventSystems
{
    public interface IEventSystemHandler { }
    public interface IPointerEnterHandler : IEventSystemHandler { void OnPointerEnter(PointerEventData eventData); }
    public interface IPointerExitHandler : IEventSystemHandler { void OnPointerExit(PointerEventData eventData); }
    public interface IPointerDownHandler : IEventSystemHandler { void OnPointerDown(PointerEventData eventData); }
    public interface IPointerUpHandler : IEventSystemHandler { void OnPointerUp(PointerEventData eventData); }
    public interface IPointerClickHandler : IEventSystemHandler { void OnPointerClick(PointerEventData eventData); }

    public class PointerEventData
    {
        public PointerEventData(EventSystem eventSystem) { }
        public Vector2 position { get; set; }
    }

    public struct RaycastResult
    {
        public GameObject gameObject { get; set; }
    }

    public sealed class EventSystem : Behaviour
    {
        public static EventSystem current { get; private set; }

        internal override void OnAdded() => current = this;

        internal override void OnRemoved()
        {
            if (current == this) current = null;
        }

        /** Nothing is drawn here, so no UI element lies under the pointer. */
        public void RaycastAll(PointerEventData eventData, List<RaycastResult> raycastResults) { }
    }
}

namespace UnityEngine.Rendering
{
    /** Only here so that the scripts' `using UnityEngine.Rendering;` resolves; nothing calls it. */
    public enum ShadowCastingMode { Off, On }
}
