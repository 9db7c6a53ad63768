// Stand-in for Unity's Input System (UnityEngine.InputSystem): the mouse and the keyboard, whose state the host
// (the example, or a test) sets for the coming frame; the "this frame" flags clear after each frame.
using UnityEngine.InputSystem.Controls;

namespace UnityEngine.InputSystem.Controls
{
    public class ButtonControl
    {
        public bool isPressed { get; private set; }
        public bool wasPressedThisFrame { get; private set; }
        public bool wasReleasedThisFrame { get; private set; }

        public void Press()
        {
            if (isPressed) return;
            isPressed = true;
            wasPressedThisFrame = true;
        }

        public void Release()
        {
            if (!isPressed) return;
            isPressed = false;
            wasReleasedThisFrame = true;
        }

        internal void EndFrame()
        {
            wasPressedThisFrame = false;
            wasReleasedThisFrame = false;
        }
    }

    public sealed class KeyControl : ButtonControl { }

    public sealed class Vector2Control
    {
        internal Vector2 value;
        public Vector2 ReadValue() => value;
        public void Set(Vector2 newValue) => value = newValue;
    }
}

namespace UnityEngine.InputSystem
{
    public sealed class Mouse
    {
        /// <summary>
        /// Settable here; in the Input System the getter is read-only and a device becomes current
        /// through MakeCurrent.
        /// </summary>
        public static Mouse current { get; set; } = new Mouse();

        public Vector2Control position { get; } = new Vector2Control();
        public Vector2Control scroll { get; } = new Vector2Control();
        public ButtonControl leftButton { get; } = new ButtonControl();
        public ButtonControl rightButton { get; } = new ButtonControl();

        internal void EndFrame()
        {
            scroll.value = Vector2.zero;
            leftButton.EndFrame();
            rightButton.EndFrame();
        }
    }

    public sealed class Keyboard
    {
        public static Keyboard current { get; set; } = new Keyboard();

        /// <summary>
        /// Only the four arrow keys exist here, while the Input System's Keyboard has a control for
        /// every key.
        /// </summary>
        public KeyControl upArrowKey { get; } = new KeyControl();
        public KeyControl downArrowKey { get; } = new KeyControl();
        public KeyControl leftArrowKey { get; } = new KeyControl();
        public KeyControl rightArrowKey { get; } = new KeyControl();

        internal void EndFrame()
        {
            upArrowKey.EndFrame();
            downArrowKey.EndFrame();
            leftArrowKey.EndFrame();
            rightArrowKey.EndFrame();
        }
    }
}
