// Stand-in for Unity's Camera, Physics (raycasts against quads), Ray, RaycastHit and Resources (the project's
// Resources folder, which the build copies beside the program): written from what the game and the example call.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public struct Ray
    {
        public Vector3 origin;
        public Vector3 direction;

        public Ray(Vector3 origin, Vector3 direction)
        {
            this.origin = origin;
            this.direction = direction.normalized;
        }

        public Vector3 GetPoint(float distance) => origin + direction * distance;
    }

    public struct RaycastHit
    {
        public Transform transform { get; internal set; }
        public float distance { get; internal set; }
    }

    public sealed class Camera : Behaviour
    {
        private static readonly List<Camera> cameras = new List<Camera>();

        public float fieldOfView { get; set; } = 60f;

        public static Camera main => cameras.Find(c => !c.destroyed && c.enabled && c.gameObject.activeInHierarchy && c.CompareTag("MainCamera"));

        internal override void OnAdded() => cameras.Add(this);
        internal override void OnRemoved() => cameras.Remove(this);

        private float HalfHeight => MathF.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
        private float Aspect => (float)Screen.width / Screen.height;

        public Ray ScreenPointToRay(Vector3 screenPoint)
        {
            float x = (2f * screenPoint.x / Screen.width - 1f) * HalfHeight * Aspect;
            float y = (2f * screenPoint.y / Screen.height - 1f) * HalfHeight;
            // Unlike Unity, whose ray starts on the camera's near clip plane, this stub starts the
            // ray at the camera position.
            return new Ray(transform.position, transform.rotation * new Vector3(x, y, 1f));
        }

        public Vector3 WorldToScreenPoint(Vector3 worldPoint)
        {
            Vector3 local = Quaternion.Inverse(transform.rotation) * (worldPoint - transform.position);
            float x = local.x / local.z / (HalfHeight * Aspect);
            float y = local.y / local.z / HalfHeight;
            return new Vector3((x + 1f) * 0.5f * Screen.width, (y + 1f) * 0.5f * Screen.height, local.z);
        }
    }

    public static class Physics
    {
        private static int cachedFrame = -1;
        private static Ray cachedRay;
        private static float cachedDistance;
        private static RaycastHit? cachedHit;

        /** The nearest active quad collider that the ray crosses within maxDistance. */
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
        {
            // Nothing moves while the scripts update, so one frame's identical rays share their answer.
            if (!EngineHost.inUpdate || cachedFrame != Time.frameCount || cachedDistance != maxDistance ||
                cachedRay.origin != ray.origin || cachedRay.direction != ray.direction)
            {
                // Unity hits each collider by its real shape and by default not the back faces of
                // mesh colliders. Here every collider is a flat, two-sided unit quad in its local
                // XY plane, and identical rays within one update reuse a cached answer.
                cachedHit = Cast(ray, maxDistance);
                cachedFrame = EngineHost.inUpdate ? Time.frameCount : -1;
                cachedRay = ray;
                cachedDistance = maxDistance;
            }
            hitInfo = cachedHit ?? default;
            return cachedHit.HasValue;
        }

        private static RaycastHit? Cast(Ray ray, float maxDistance)
        {
            RaycastHit? nearest = null;
            foreach (Collider collider in EngineHost.colliders)
            {
                Transform t = collider.transform;
                if (collider.destroyed || !collider.gameObject.activeInHierarchy) continue;
                Vector3 scale = t.lossyScale;
                Vector3 right = t.rotation * new Vector3(scale.x, 0, 0);
                Vector3 up = t.rotation * new Vector3(0, scale.y, 0);
                Vector3 normal = Vector3.Cross(right, up);
                float facing = Vector3.Dot(ray.direction, normal);
                if (MathF.Abs(facing) < 1e-9f) continue;
                float distance = Vector3.Dot(t.position - ray.origin, normal) / facing;
                if (distance < 0 || distance > maxDistance || (nearest.HasValue && distance >= nearest.Value.distance)) continue;
                Vector3 point = ray.GetPoint(distance);
                Vector3 offset = point - t.position;
                if (MathF.Abs(Vector3.Dot(offset, right) / right.sqrMagnitude) > 0.5f ||
                    MathF.Abs(Vector3.Dot(offset, up) / up.sqrMagnitude) > 0.5f) continue;
                nearest = new RaycastHit { transform = t, distance = distance };
            }
            return nearest;
        }
    }

    public static class Resources
    {
        private static readonly Dictionary<(Type, string), Object> loaded = new Dictionary<(Type, string), Object>();

        private static string Root => Path.Combine(AppContext.BaseDirectory, "Resources");

        public static T Load<T>(string path) where T : Object
        {
            if (loaded.TryGetValue((typeof(T), path), out Object cached)) return (T)cached;
            string folder = Path.GetDirectoryName(Path.Combine(Root, path));
            string fileName = Path.GetFileName(path);
            if (!Directory.Exists(folder)) return null;
            foreach (string file in Directory.GetFiles(folder, fileName + ".*"))
            {
                if (Path.GetFileNameWithoutExtension(file) != fileName) continue;
                T asset = Read<T>(file);
                if (asset == null) continue;
                loaded[(typeof(T), path)] = asset;
                return asset;
            }
            return null;
        }

        public static T[] LoadAll<T>(string path) where T : Object
        {
            string folder = Path.Combine(Root, path);
            List<T> assets = new List<T>();
            if (!Directory.Exists(folder)) return assets.ToArray();
            foreach (string file in Directory.GetFiles(folder, "*", SearchOption.AllDirectories))
            {
                string relative = Path.GetRelativePath(Root, file);
                T asset = Load<T>(Path.ChangeExtension(relative, null).Replace('\\', '/'));
                if (asset != null) assets.Add(asset);
            }
            return assets.ToArray();
        }

        /** Forgets the loaded assets; whoever still holds one keeps it. */
        public static void UnloadUnusedAssets() => loaded.Clear();

        private static T Read<T>(string file) where T : Object
        {
            Object asset;
            if (typeof(T) == typeof(Sprite))
            {
                byte[] header = new byte[24];
                using (FileStream stream = File.OpenRead(file))
                {
                    if (stream.Read(header, 0, 24) < 24 || header[1] != 'P' || header[2] != 'N' || header[3] != 'G') return null;
                }
                // A Unity sprite carries its texture; this Sprite has only a rect, sized from the
                // width and height in the PNG header.
                asset = new Sprite { rect = new Rect(0, 0, BigEndian(header, 16), BigEndian(header, 20)) };
            }
            else if (Path.GetExtension(file) == ".png" || typeof(T).GetConstructor(Type.EmptyTypes) == null)
            {
                return null;
            }
            else
            {
                // Other assets are created as new default instances named after the file, with
                // none of the file's data, whereas Unity deserializes the asset.
                asset = (Object)Activator.CreateInstance(typeof(T));
            }
            asset.name = Path.GetFileNameWithoutExtension(file);
            return (T)asset;
        }

        private static int BigEndian(byte[] bytes, int at) => bytes[at] << 24 | bytes[at + 1] << 16 | bytes[at + 2] << 8 | bytes[at + 3];
    }
}
