// Stand-in for the Unity engine's built-in components: Camera (orthographic), Renderer,
// SpriteRenderer, MeshRenderer, TextMesh, Sprite, Collider2D, BoxCollider2D, Physics2D,
// ParticleSystem and AudioSource (no sound is made). Boxes are axis-aligned in world space.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public float orthographicSize = 5f;
        public float nearClipPlane = 0.3f;
        public Rect rect = new Rect(0, 0, 1, 1);

        public static Camera main => Engine.LiveComponents<Camera>().FirstOrDefault(c => c.enabled && c.tag == "MainCamera");

        float HalfWidth => orthographicSize * (rect.width * Screen.width) / (rect.height * Screen.height);

        /// <summary>
        /// These conversions use only the camera's position and orthographic size and ignore its
        /// rotation. Unity's Camera defaults to perspective and applies rotation; this one always
        /// maps as orthographic.
        /// </summary>
        public Vector3 ViewportToWorldPoint(Vector3 v)
        {
            Vector3 p = transform.position;
            return new Vector3(p.x + (v.x - 0.5f) * 2 * HalfWidth, p.y + (v.y - 0.5f) * 2 * orthographicSize, p.z + v.z);
        }

        public Vector3 ScreenToWorldPoint(Vector3 s) => ViewportToWorldPoint(new Vector3(
            (s.x - rect.x * Screen.width) / (rect.width * Screen.width), (s.y - rect.y * Screen.height) / (rect.height * Screen.height), s.z));

        public Vector3 WorldToScreenPoint(Vector3 w)
        {
            Vector3 p = transform.position;
            float vx = (w.x - p.x) / (2 * HalfWidth) + 0.5f, vy = (w.y - p.y) / (2 * orthographicSize) + 0.5f;
            return new Vector3(rect.x * Screen.width + vx * rect.width * Screen.width, rect.y * Screen.height + vy * rect.height * Screen.height, w.z - p.z);
        }

        /// <summary>
        /// The ray always points along +z from the near-plane point, unlike Unity, whose ray
        /// follows the camera's facing.
        /// </summary>
        public Ray ScreenPointToRay(Vector3 s) => new Ray(ScreenToWorldPoint(new Vector3(s.x, s.y, nearClipPlane)), new Vector3(0, 0, 1));
    }

    public class Sprite : Object
    {
        public Bounds bounds { get; private set; }

        /// <summary>A blank sprite named after what it shows: the game ships no art.</summary>
        public static Sprite Placeholder(string name, float width = 1, float height = 1) =>
            new Sprite { name = name, bounds = new Bounds(Vector3.zero, new Vector3(width, height, 0)) };
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        public string sortingLayerName = "Default";
        public int sortingOrder;
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = Color.white;
    }

    public class MeshRenderer : Renderer { }
    public class ParticleSystemRenderer : Renderer { }

    public class TextMesh : Component
    {
        public string text = string.Empty;
        internal override IEnumerable<Type> Requires() => new[] { typeof(MeshRenderer) };
    }

    public class ParticleSystem : Component
    {
        bool playing;
        public bool isPlaying => playing;
        public void Play() { playing = true; }
        public void Stop() { playing = false; }
        internal override IEnumerable<Type> Requires() => new[] { typeof(ParticleSystemRenderer) };
    }

    public class AudioSource : Behaviour
    {
        bool playing;
        public bool playOnAwake;
        public bool isPlaying => playing;
        public int timesPlayed;
        void OnEnable() { if (playOnAwake) Play(); }
        public void Play() { playing = true; timesPlayed++; }
        public void Stop() { playing = false; }
        public void Pause() { playing = false; }
    }

    public class Collider2D : Behaviour
    {
        public bool isTrigger;
        internal virtual Bounds WorldBox() => new Bounds(transform.position, Vector3.zero);

        internal bool Overlaps(Collider2D o)
        {
            Bounds a = WorldBox(), b = o.WorldBox();
            return Math.Abs(a.center.x - b.center.x) * 2 < a.size.x + b.size.x && Math.Abs(a.center.y - b.center.y) * 2 < a.size.y + b.size.y;
        }
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 offset = Vector2.zero;
        public Vector2 size = Vector2.one;

        internal override Bounds WorldBox()
        {
            // The box ignores rotation and stays axis-aligned, unlike Unity's BoxCollider2D, which
            // turns with its transform.
            Vector3 s = transform.lossyScale;
            return new Bounds(transform.TransformPoint(offset), new Vector3(Math.Abs(s.x * size.x), Math.Abs(s.y * size.y), 0));
        }
    }

    public struct RaycastHit2D
    {
        public Collider2D collider { get; internal set; }
    }

    public static class Physics2D
    {
        /// <summary>The first enabled collider that the segment from origin along direction meets.</summary>
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance)
        {
            Vector2 d = direction.magnitude > 0 ? direction * (1 / direction.magnitude) : Vector2.zero;
            // The hit carries only the collider. Unity's RaycastHit2D also gives the point, normal
            // and distance, and Unity's Raycast takes a layer mask that this stub lacks.
            RaycastHit2D best = new RaycastHit2D();
            float bestT = float.MaxValue;
            foreach (Collider2D c in Engine.LiveComponents<Collider2D>().Where(c => c.enabled))
            {
                Bounds b = c.WorldBox();
                float t0 = 0, t1 = distance;
                if (!Slab(origin.x, d.x, b.center.x - b.size.x / 2, b.center.x + b.size.x / 2, ref t0, ref t1)) continue;
                if (!Slab(origin.y, d.y, b.center.y - b.size.y / 2, b.center.y + b.size.y / 2, ref t0, ref t1)) continue;
                if (t0 < bestT) { bestT = t0; best = new RaycastHit2D { collider = c }; }
            }
            return best;
        }

        static bool Slab(float o, float d, float min, float max, ref float t0, ref float t1)
        {
            if (Math.Abs(d) < 1e-9f) return o >= min && o <= max;
            float a = (min - o) / d, b = (max - o) / d;
            if (a > b) (a, b) = (b, a);
            t0 = Math.Max(t0, a); t1 = Math.Min(t1, b);
            return t0 <= t1;
        }
    }
}
