// Stand-in for Unity's player loop and runtime services (the frame, coroutines, Time, Application, Screen,
// Debug, LayerMask): a plain host that lets the game's scripts run; EngineHost is what Unity's player does.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal double resumeTime;
        internal int resumeFrame;
        internal bool finished;
    }

    public static class Time
    {
        internal static double now;
        public static float time => (float)now;
        public static float deltaTime { get; internal set; }
        /// <summary>
        /// Always equal to deltaTime here, since this stub has no time scale; in Unity,
        /// unscaledDeltaTime ignores Time.timeScale.
        /// </summary>
        public static float unscaledDeltaTime => deltaTime;
        public static int frameCount { get; internal set; }
    }

    public static class Application
    {
        /// <summary>
        /// Stored only: frames advance by EngineHost.FrameStep whatever this is set to, whereas
        /// Unity uses it to pace rendering.
        /// </summary>
        public static int targetFrameRate { get; set; } = -1;
    }

    public static class Screen
    {
        /// <summary>
        /// Settable in this stub, unlike Unity's read-only Screen.width and Screen.height.
        /// </summary>
        public static int width { get; set; } = 1920;
        public static int height { get; set; } = 1080;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
        public static void LogWarning(object message) => Console.WriteLine(message);

        public static void LogException(Exception exception)
        {
            // Each exception is also kept in EngineHost.Errors until UnloadScene clears it, which
            // Unity's LogException does not do.
            EngineHost.Errors.Add(exception);
            Console.Error.WriteLine(exception);
        }
    }

    public static class LayerMask
    {
        private static readonly string[] builtInLayers = { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI" };

        /// <summary>
        /// Only the built-in layer names are known, so a layer added in the project gives -1 here,
        /// while Unity returns its index.
        /// </summary>
        public static int NameToLayer(string layerName) => Array.IndexOf(builtInLayers, layerName);
    }

    /** What Unity's player does around the scripts: runs the frames and unloads the scene. */
    public static class EngineHost
    {
        public static float FrameStep = 1f / 60f;
        public static readonly List<Exception> Errors = new List<Exception>();

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        internal static readonly List<Collider> colliders = new List<Collider>();
        private static readonly List<Coroutine> coroutines = new List<Coroutine>();
        private static readonly List<Object> toDestroy = new List<Object>();
        internal static bool inUpdate;

        public static void RunFrame()
        {
            Time.deltaTime = FrameStep;
            Time.now += FrameStep;
            Time.frameCount++;

            foreach (MonoBehaviour b in behaviours.ToArray())
            {
                if (!b.started && IsRunning(b))
                {
                    b.started = true;
                    b.Send("Start");
                }
            }
            inUpdate = true;
            foreach (MonoBehaviour b in behaviours.ToArray())
            {
                // Only Start and Update are sent each frame: unlike Unity's player loop, there is
                // no FixedUpdate or LateUpdate pass.
                if (b.started && IsRunning(b) && MonoBehaviour.FindMessage(b.GetType(), "Update") != null) b.Send("Update");
            }
            inUpdate = false;
            foreach (Coroutine c in coroutines.ToArray())
            {
                if (c.finished) continue;
                if (c.owner.destroyed || !c.owner.gameObject.activeInHierarchy) Stop(c);
                else if (Time.frameCount >= c.resumeFrame && Time.now >= c.resumeTime - 1e-4) Step(c);
            }
            DG.Tweening.DOTween.Update(FrameStep);
            DestroyScheduled();
            UnityEngine.InputSystem.Mouse.current?.EndFrame();
            UnityEngine.InputSystem.Keyboard.current?.EndFrame();
        }

        public static void RunFor(float seconds)
        {
            for (int frames = Mathf.RoundToInt(seconds / FrameStep); frames > 0; frames--) RunFrame();
        }

        /** Unloads the scene: every behaviour gets OnDisable, so no static event keeps a subscriber. */
        public static void UnloadScene()
        {
            foreach (GameObject go in objects.ToArray())
            {
                foreach (Component c in go.components) RemoveComponent(c);
                go.destroyed = true;
            }
            objects.Clear();
            behaviours.Clear();
            colliders.Clear();
            coroutines.Clear();
            toDestroy.Clear();
            DG.Tweening.DOTween.KillAll();
            Errors.Clear();
        }

        private static bool IsRunning(MonoBehaviour b) => !b.destroyed && b.enabled && b.gameObject.activeInHierarchy;

        internal static void ApplyActivityChanges(List<(GameObject go, bool wasActive)> before)
        {
            foreach ((GameObject go, bool wasActive) in before)
            {
                bool isActive = go.activeInHierarchy;
                if (isActive == wasActive) continue;
                foreach (Component c in go.components.ToArray())
                {
                    if (c is MonoBehaviour b)
                    {
                        if (isActive) b.Activate();
                        else b.Deactivate();
                    }
                }
                if (!isActive) StopCoroutinesOf(go);
            }
        }

        internal static void ScheduleDestroy(Object obj)
        {
            if (!toDestroy.Contains(obj)) toDestroy.Add(obj);
        }

        private static void DestroyScheduled()
        {
            Object[] scheduled = toDestroy.ToArray();
            toDestroy.Clear();
            foreach (Object obj in scheduled)
            {
                if (obj.destroyed) continue;
                if (obj is GameObject root)
                {
                    List<GameObject> subtree = new List<GameObject>();
                    root.transform.CollectSubtree(subtree);
                    foreach (GameObject go in subtree)
                    {
                        foreach (Component c in go.components) RemoveComponent(c);
                        go.destroyed = true;
                        objects.Remove(go);
                        StopCoroutinesOf(go);
                    }
                    root.transform.DetachFromParent();
                }
                else if (obj is Component component)
                {
                    RemoveComponent(component);
                    component.gameObject.components.Remove(component);
                }
            }
        }

        private static void RemoveComponent(Component c)
        {
            if (c is MonoBehaviour b)
            {
                b.Deactivate();
                behaviours.Remove(b);
            }
            c.OnRemoved();
            c.destroyed = true;
        }

        private static void StopCoroutinesOf(GameObject go)
        {
            foreach (Coroutine c in coroutines.ToArray())
            {
                if (c.owner.gameObject == go) Stop(c);
            }
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            if (!owner.gameObject.activeInHierarchy)
            {
                Debug.LogWarning($"Coroutine couldn't be started because the game object '{owner.name}' is inactive!");
                return null;
            }
            Coroutine c = new Coroutine { owner = owner };
            c.stack.Push(routine);
            coroutines.Add(c);
            Step(c);
            return c;
        }

        internal static void StopCoroutine(Coroutine c)
        {
            if (c == null) Debug.LogWarning("StopCoroutine: the coroutine is null");
            else Stop(c);
        }

        internal static void StopAllCoroutines(MonoBehaviour owner)
        {
            foreach (Coroutine c in coroutines.ToArray())
            {
                if (c.owner == owner) Stop(c);
            }
        }

        private static void Stop(Coroutine c)
        {
            c.finished = true;
            coroutines.Remove(c);
        }

        private static void Step(Coroutine c)
        {
            while (!c.finished)
            {
                IEnumerator top = c.stack.Peek();
                bool more;
                try
                {
                    more = top.MoveNext();
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                    Stop(c);
                    return;
                }
                if (c.finished) return;
                if (!more)
                {
                    c.stack.Pop();
                    if (c.stack.Count == 0) Stop(c);
                    continue;
                }
                switch (top.Current)
                {
                    case IEnumerator nested:
                        c.stack.Push(nested);
                        continue;
                    case WaitForSeconds wait:
                        c.resumeTime = Time.now + wait.seconds;
                        break;
                    default:
                        c.resumeTime = Time.now;
                        break;
                }
                c.resumeFrame = Time.frameCount + 1;
                return;
            }
        }
    }
}
