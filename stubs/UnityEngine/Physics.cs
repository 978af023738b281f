// A stand-in for the Unity engine: an orthographic camera, box colliders, raycasts and layers. No physics engine.
using System;

namespace UnityEngine
{
    public class Camera : Component
    {
        public float orthographicSize = 5;
        /// <summary>
        /// Set by the scene here; in Unity these are read-only and come from the screen.
        /// </summary>
        public int pixelWidth, pixelHeight;

        public static Camera main => GameObject.FindGameObjectWithTag("MainCamera")?.GetComponent<Camera>();

        // An orthographic camera: the ray starts on the camera's plane under the pixel and runs along its forward.
        public Ray ScreenPointToRay(Vector3 pos)
        {
            float x = (pos.x - pixelWidth / 2f) / pixelHeight * 2 * orthographicSize;
            float y = (pos.y - pixelHeight / 2f) / pixelHeight * 2 * orthographicSize;
            return new Ray(transform.position + transform.rotation * new Vector3(x, y, 0), transform.forward);
        }
    }

    public struct Ray
    {
        public Vector3 origin, direction;
        public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction.normalized; }
    }

    public struct RaycastHit
    {
        public Vector3 point;
    }

    public static class LayerMask
    {
        // The project's layers: Unity's own, and "Map" at 8.
        static readonly string[] names = { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI", "", "", "Map" };
        public static int NameToLayer(string layerName) => Array.IndexOf(names, layerName);
    }

    public class Collider : Component
    {
        public bool isTrigger;
    }

    public class BoxCollider : Collider
    {
        public Vector3 center, size = new Vector3(1, 1, 1);

        // The world box, not turned with the transform.
        internal void Bounds(out float[] min, out float[] max)
        {
            Vector3 a = transform.TransformPoint(center - size / 2), b = transform.TransformPoint(center + size / 2);
            min = new[] { Math.Min(a.x, b.x), Math.Min(a.y, b.y), Math.Min(a.z, b.z) };
            max = new[] { Math.Max(a.x, b.x), Math.Max(a.y, b.y), Math.Max(a.z, b.z) };
        }

        internal bool Overlaps(BoxCollider other)
        {
            Bounds(out float[] min, out float[] max);
            other.Bounds(out float[] otherMin, out float[] otherMax);
            for (int i = 0; i < 3; i++)
                if (max[i] < otherMin[i] || otherMax[i] < min[i])
                    return false;
            return true;
        }
    }

    public static class Physics
    {
        /// <summary>
        /// Boxes that contain the ray's origin are hit at distance 0 here, whereas Unity's Raycast
        /// does not detect colliders it starts inside.
        /// </summary>
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask)
        {
            hitInfo = default;
            bool hit = false;
            foreach (var obj in Host.live)
                foreach (var c in obj.components)
                    if (c is BoxCollider box && (layerMask & 1 << obj.layer) != 0)
                    {
                        box.Bounds(out float[] min, out float[] max);
                        float near = 0, far = maxDistance;
                        for (int i = 0; i < 3; i++)
                        {
                            float o = ray.origin[i], d = ray.direction[i];
                            if (d == 0)
                            {
                                if (o < min[i] || o > max[i])
                                    far = -1;
                            }
                            else
                            {
                                near = Math.Max(near, Math.Min((min[i] - o) / d, (max[i] - o) / d));
                                far = Math.Min(far, Math.Max((min[i] - o) / d, (max[i] - o) / d));
                            }
                        }
                        if (near <= far)
                        {
                            hitInfo.point = ray.origin + ray.direction * near;
                            maxDistance = near;
                            hit = true;
                        }
                    }
            return hit;
        }
    }
}
