// Stand-in for the Unity engine's rendering, sound, animation and 2D physics components. Rendering,
// sound and animation only hold their values and draw or play nothing; 2D trigger contacts are real.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Texture : Object { }
    public class Texture2D : Texture { }
    public class AudioClip : Object { }

    public class Sprite : Object
    {
        public Bounds bounds = new Bounds(Vector3.zero, new Vector3(1, 1, 0));
    }

    public class Renderer : Component
    {
        public bool enabled = true;
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = Color.white;
    }

    public class TrailRenderer : Renderer
    {
        public int sortingOrder;
        public float time = 5;
    }

    public class Camera : Behaviour
    {
        public float aspect = 9f / 16f;
        public float orthographicSize = 5;
    }

    public class ParticleSystem : Component
    {
        public bool isPlaying;
        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1;
        public bool loop;
        public bool isPlaying;
        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;
        /// <summary>
        /// Plays nothing in this stub and leaves isPlaying unchanged, unlike Unity, which plays the
        /// clip once alongside whatever the source is already playing.
        /// </summary>
        public void PlayOneShot(AudioClip clip) { }
    }

    public static class AudioListener
    {
        public static bool pause;
    }

    public class Animator : Behaviour
    {
        readonly Dictionary<string, float> floats = new Dictionary<string, float>();
        readonly Dictionary<string, int> ints = new Dictionary<string, int>();
        public bool isInitialized => gameObject != null && gameObject.activeInHierarchy;
        public void SetFloat(string name, float value) => floats[name] = value;
        public void SetInteger(string name, int value) => ints[name] = value;
        /// <summary>
        /// The trigger is dropped in this stub, unlike Unity, which keeps the trigger parameter set
        /// until a transition uses it.
        /// </summary>
        public void SetTrigger(string name) { }
        public float GetFloat(string name) => floats.TryGetValue(name, out float v) ? v : 0;
        public int GetInteger(string name) => ints.TryGetValue(name, out int v) ? v : 0;
    }

    public class Collider2D : Behaviour
    {
        public bool isTrigger;
        public Vector2 offset;
        internal readonly HashSet<Collider2D> touching = new HashSet<Collider2D>();
        internal virtual Vector2 Size => Vector2.zero;
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);
        internal override Vector2 Size => size;
    }

    /// <summary>Plain 2D contacts: a trigger that first overlaps another collider sends OnTriggerEnter2D to its object's scripts.</summary>
    public static class Physics2D
    {
        internal static void Step()
        {
            List<Collider2D> all = EngineLoop.objects.Where(g => g.activeInHierarchy)
                .SelectMany(g => g.components.OfType<Collider2D>()).Where(c => c.enabled).ToList();
            foreach (Collider2D trigger in all.Where(c => c.isTrigger))
                foreach (Collider2D other in all)
                {
                    if (other.gameObject == trigger.gameObject || !trigger.gameObject.activeInHierarchy || trigger.destroyed) continue;
                    bool overlap = Overlap(trigger, other);
                    // Only the trigger's own object is told, once when the overlap starts, and
                    // nothing is sent when contact ends or goes on. Unity also messages the other
                    // collider's object and sends OnTriggerStay2D and OnTriggerExit2D.
                    if (overlap && trigger.touching.Add(other))
                        foreach (MonoBehaviour b in trigger.gameObject.components.OfType<MonoBehaviour>().Where(b => b.isActiveAndEnabled).ToList())
                            EngineLoop.Call(b, "OnTriggerEnter2D", other);
                    else if (!overlap) trigger.touching.Remove(other);
                }
        }

        static bool Overlap(Collider2D a, Collider2D b)
        {
            Vector3 pa = a.transform.position, pb = b.transform.position;
            Vector3 sa = Vector3.Scale(a.Size, a.transform.LossyScale), sb = Vector3.Scale(b.Size, b.transform.LossyScale);
            // Boxes are compared as axis-aligned rectangles from position, offset and scale,
            // ignoring rotation, unlike Unity, whose BoxCollider2D turns with its transform.
            return System.Math.Abs(pa.x + a.offset.x - pb.x - b.offset.x) * 2 <= System.Math.Abs(sa.x) + System.Math.Abs(sb.x)
                && System.Math.Abs(pa.y + a.offset.y - pb.y - b.offset.y) * 2 <= System.Math.Abs(sa.y) + System.Math.Abs(sb.y);
        }
    }
}
