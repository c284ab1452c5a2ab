// Stands in for Unity (UnityEngine): the engine components that the scripts use. Most only keep
// state; colliders are boxes along the axes, for triggers and raycasts, and nothing is drawn.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public class AudioSource : Behaviour
    {
        internal float length = 1f;
        float until = -1;

        public bool isPlaying { get { return Time.time < until; } }
        public void Play() { until = Time.time + length; Host.sounds.Add(name); }
        /// <summary>
        /// The delay is ignored and the sound starts at once, whereas Unity waits that many
        /// samples.
        /// </summary>
        public void Play(ulong delay) { Play(); }
        public void Stop() { until = -1; }
    }

    public class AnimationClip : Object
    {
        internal float length = 1f;
    }

    public class AnimationState
    {
        public AnimationClip clip { get; internal set; }
        public string name { get { return clip.name; } }
    }

    public class Animation : Behaviour, IEnumerable
    {
        internal List<AnimationState> states = new List<AnimationState>();
        internal string playing;
        float until = -1;

        internal void AddClip(string clipName, float length)
        {
            states.Add(new AnimationState { clip = new AnimationClip { name = clipName, length = length } });
        }

        public bool isPlaying { get { return Time.time < until; } }

        public bool Play() { return states.Count > 0 && Play(states[0].name); }

        public bool Play(string animation)
        {
            AnimationState state = states.FirstOrDefault(s => s.name == animation);
            if (state == null) return false;
            playing = animation;
            until = Time.time + state.clip.length;
            return true;
        }

        public IEnumerator GetEnumerator() { return states.GetEnumerator(); }
    }

    public class Animator : Behaviour
    {
        internal bool playback;
        public void StartPlayback() { playback = true; }
        public void StopPlayback() { playback = false; }
    }

    public class ParticleSystem : Component
    {
        internal int emitted;
        /// <summary>
        /// Emit only adds to a count and no particles exist, unlike Unity.
        /// </summary>
        public void Emit(int count) { emitted += count; }
    }

    public class ParticleEmitter : Component
    {
        public bool emit;
    }

    public class Material : Object { }

    public class Sprite : Object { }

    public class Renderer : Component
    {
        public bool enabled = true;
        public Material[] sharedMaterials = new Material[0];
        public Material material
        {
            get { return sharedMaterials.FirstOrDefault(); }
            set { sharedMaterials = new[] { value }; }
        }
    }

    public class MeshRenderer : Renderer { }

    public class Mesh : Object
    {
        internal List<int[]> subMeshes = new List<int[]> { new int[0] };
        public Vector3[] vertices = new Vector3[0];
        public Vector3[] normals = new Vector3[0];
        public Vector2[] uv = new Vector2[0];

        public int[] triangles
        {
            get { return subMeshes.SelectMany(t => t).ToArray(); }
            set { subMeshes = new List<int[]> { value }; }
        }

        public int subMeshCount { get { return subMeshes.Count; } }
        public int[] GetTriangles(int submesh) { return subMeshes[submesh]; }
    }

    public class MeshFilter : Component
    {
        public Mesh sharedMesh;
        public Mesh mesh { get { return sharedMesh; } set { sharedMesh = value; } }
    }

    public class GUIText : Behaviour
    {
        public string text = "";
        public int fontSize;
    }

    public class GUITexture : Behaviour
    {
        public Rect pixelInset;
    }

    // A pinhole camera looking along its forward axis.
    public class Camera : Behaviour
    {
        internal float fieldOfView = 60;
        public float nearClipPlane = 0.3f;

        public static Camera main
        {
            get { return GameObject.FindGameObjectsWithTag("MainCamera").Select(go => go.GetComponent<Camera>()).FirstOrDefault(); }
        }

        Vector3 View(Vector3 p)
        {
            float t = MathF.Tan(fieldOfView * Mathf.Deg2Rad / 2);
            return new Vector3((2 * p.x / Screen.width - 1) * t * Screen.width / Screen.height, (2 * p.y / Screen.height - 1) * t, 1);
        }

        public Ray ScreenPointToRay(Vector3 position) { return new Ray(transform.position, transform.TransformDirection(View(position))); }

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            return transform.position + transform.TransformDirection(View(position) * position.z);
        }
    }

    public class Collision { }

    public abstract class Collider : Component
    {
        public bool isTrigger;
        internal abstract void Box(out Vector3 min, out Vector3 max);

        internal bool Holds(Vector3 p)
        {
            Box(out Vector3 a, out Vector3 b);
            return p.x >= a.x && p.x <= b.x && p.y >= a.y && p.y <= b.y && p.z >= a.z && p.z <= b.z;
        }

        internal bool Overlaps(Collider other)
        {
            Box(out Vector3 a, out Vector3 b);
            other.Box(out Vector3 c, out Vector3 d);
            return a.x <= d.x && c.x <= b.x && a.y <= d.y && c.y <= b.y && a.z <= d.z && c.z <= b.z;
        }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center = Vector3.zero;
        public Vector3 size = Vector3.one;

        internal override void Box(out Vector3 min, out Vector3 max)
        {
            // The box keeps to the world axes: rotation moves the centre but does not turn the
            // box, unlike Unity's box collider, which turns with its object.
            Vector3 c = transform.localToWorldMatrix.MultiplyPoint(center), s = Vector3.Scale(transform.lossyScale, size);
            Vector3 half = new Vector3(MathF.Abs(s.x), MathF.Abs(s.y), MathF.Abs(s.z)) * 0.5f;
            min = c - half;
            max = c + half;
        }
    }

    public class CharacterController : Collider
    {
        public float radius = 0.5f;
        public float height = 2f;
        public bool isGrounded { get; internal set; }

        /// <summary>
        /// Move adds the motion with no collision or sliding and does not update isGrounded, unlike
        /// Unity's controller.
        /// </summary>
        public void Move(Vector3 motion) { transform.position += motion; }

        internal override void Box(out Vector3 min, out Vector3 max)
        {
            // The controller is an axis-aligned box with half sizes radius, height/2 and radius
            // around the position, where Unity uses an upright capsule.
            Vector3 half = new Vector3(radius, height / 2, radius);
            min = transform.position - half;
            max = transform.position + half;
        }
    }

    public struct RaycastHit
    {
        public Collider collider { get; internal set; }
        public Vector3 point { get; internal set; }
    }

    public static class Physics
    {
        static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

        static List<Collider> Colliders()
        {
            return Host.Live().SelectMany(go => go.components).OfType<Collider>().ToList();
        }

        // The nearest box along the ray, leaving out any box that holds the ray's start.
        public static bool Raycast(Ray ray, out RaycastHit hitInfo)
        {
            hitInfo = new RaycastHit();
            float best = float.MaxValue;
            foreach (Collider c in Colliders())
            {
                if (c.Holds(ray.origin)) continue;
                c.Box(out Vector3 min, out Vector3 max);
                float near = 0, far = float.MaxValue;
                bool miss = false;
                for (int i = 0; i < 3 && !miss; i++)
                {
                    float o = i == 0 ? ray.origin.x : i == 1 ? ray.origin.y : ray.origin.z;
                    float d = i == 0 ? ray.direction.x : i == 1 ? ray.direction.y : ray.direction.z;
                    float lo = i == 0 ? min.x : i == 1 ? min.y : min.z, hi = i == 0 ? max.x : i == 1 ? max.y : max.z;
                    if (MathF.Abs(d) < 1e-7f) { miss = o < lo || o > hi; continue; }
                    float t1 = (lo - o) / d, t2 = (hi - o) / d;
                    near = MathF.Max(near, MathF.Min(t1, t2));
                    far = MathF.Min(far, MathF.Max(t1, t2));
                    miss = near > far;
                }
                if (!miss && near < best)
                {
                    best = near;
                    hitInfo = new RaycastHit { collider = c, point = ray.GetPoint(near) };
                }
            }
            return hitInfo.collider != null;
        }

        // After FixedUpdate: Enter on the first frame two boxes meet (one a trigger), Stay after, Exit apart.
        internal static void Step()
        {
            List<Collider> all = Colliders();
            var now = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < all.Count; i++)
                for (int j = i + 1; j < all.Count; j++)
                {
                    Collider a = all[i], b = all[j];
                    if ((a.isTrigger || b.isTrigger) && a.gameObject != b.gameObject && a && b && a.Overlaps(b))
                    {
                        now.Add((a, b));
                        Tell(a, b, touching.Contains((a, b)) ? "OnTriggerStay" : "OnTriggerEnter");
                    }
                }
            foreach (var (a, b) in touching.Where(p => !now.Contains(p) && p.Item1 && p.Item2)) Tell(a, b, "OnTriggerExit");
            touching = now;
        }

        static void Tell(Collider a, Collider b, string message)
        {
            foreach (var s in a.gameObject.components.OfType<MonoBehaviour>().ToList()) if (b) Host.Send(s, message, b);
            foreach (var s in b.gameObject.components.OfType<MonoBehaviour>().ToList()) if (a) Host.Send(s, message, a);
        }

        internal static void Clear() { touching.Clear(); }
    }
}
