// Stand-in for Unity's rendering and sound components (the engine is not on this machine): they hold
// their values and draw or play nothing. SpriteRenderer.bounds is the sprite's rectangle under the
// transform; Sprite.Create gives blank placeholder art a size; AudioSource.isPlaying is true from
// Play until Stop while the source is active and enabled.
using System;

namespace UnityEngine
{
    public class Renderer : Component
    {
        public bool enabled { get; set; } = true;
        public int sortingOrder { get; set; }
        public string sortingLayerName { get; set; } = "Default";
        /// <summary>
        /// Every renderer that doesn't override this, MeshRenderer among them, gives an empty box
        /// at the transform's position in this stub, unlike Unity, which measures the geometry it
        /// draws.
        /// </summary>
        public virtual Bounds bounds => new Bounds(transform.position, Vector3.zero);
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite { get; set; }
        public Color color { get; set; } = Color.white;

        /// <summary>World-space box around the sprite's four corners.</summary>
        public override Bounds bounds
        {
            get
            {
                if (sprite is null)
                    return base.bounds;
                Bounds local = sprite.bounds;
                Vector3 lo = local.min, hi = local.max;
                var world = new Bounds(transform.TransformPoint(lo), Vector3.zero);
                world.Encapsulate(transform.TransformPoint(new Vector3(hi.x, lo.y, lo.z)));
                world.Encapsulate(transform.TransformPoint(new Vector3(lo.x, hi.y, lo.z)));
                world.Encapsulate(transform.TransformPoint(hi));
                return world;
            }
        }
    }

    public class Texture2D : Object
    {
        public Texture2D(int width, int height)
        {
            this.width = width;
            this.height = height;
        }

        public int width { get; private set; }
        public int height { get; private set; }
    }

    public class Sprite : Object
    {
        Sprite() { }

        public Rect rect { get; private set; }
        /// <summary>In pixels from the rect's bottom-left corner, as in Unity.</summary>
        public Vector2 pivot { get; private set; }
        public float pixelsPerUnit { get; private set; }

        /// <summary>Local-space rectangle in world units, around the pivot.</summary>
        public Bounds bounds => new Bounds(
            new Vector3((rect.width / 2f - pivot.x) / pixelsPerUnit, (rect.height / 2f - pivot.y) / pixelsPerUnit, 0f),
            new Vector3(rect.width / pixelsPerUnit, rect.height / pixelsPerUnit, 0f));

        /// <summary>pivot is normalized (0..1) over rect.</summary>
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit = 100f) => new Sprite
        {
            rect = rect,
            pivot = new Vector2(pivot.x * rect.width, pivot.y * rect.height),
            pixelsPerUnit = pixelsPerUnit,
            name = texture is null ? "" : texture.name,
        };
    }

    public class LineRenderer : Renderer
    {
        Vector3[] positions = { Vector3.zero, Vector3.forward };

        public int positionCount { get => positions.Length; set => Array.Resize(ref positions, Math.Max(0, value)); }
        public void SetPosition(int index, Vector3 position) => positions[index] = position;
        public Vector3 GetPosition(int index) => positions[index];
        public Color startColor { get; set; } = Color.white;
        public Color endColor { get; set; } = Color.white;
        public float startWidth { get; set; } = 1f;
        public float endWidth { get; set; } = 1f;
        public bool useWorldSpace { get; set; } = true;
        public bool loop { get; set; }
    }

    public class MeshRenderer : Renderer { }

    public class MeshFilter : Component { }

    public class ParticleSystem : Component
    {
        MinMaxGradient startColor = new MinMaxGradient(Color.white);

        public MainModule main => new MainModule(this);

        public struct MainModule
        {
            readonly ParticleSystem system;
            internal MainModule(ParticleSystem system) => this.system = system;
            public MinMaxGradient startColor { get => system.startColor; set => system.startColor = value; }
        }

        [Serializable]
        public struct MinMaxGradient
        {
            public Color color;
            public MinMaxGradient(Color color) => this.color = color;
            public static implicit operator MinMaxGradient(Color color) => new MinMaxGradient(color);
        }
    }

    public class AudioClip : Object
    {
        AudioClip() { }

        /// <summary>
        /// Only the name is kept here; the sample length, channels, frequency and stream arguments
        /// are ignored, unlike Unity, whose clip reports its length and sample count.
        /// </summary>
        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream) =>
            new AudioClip { name = name };
    }

    public class AudioSource : Behaviour
    {
        [NonSerialized] bool playing;

        public AudioClip clip { get; set; }
        public float pitch { get; set; } = 1f;
        public bool isPlaying => playing && isActiveAndEnabled;
        public void Play() => playing = isActiveAndEnabled;
        public void Stop() => playing = false;
    }

    [RequireComponent(typeof(RectTransform))]
    public class Canvas : Behaviour
    {
        public int sortingOrder { get; set; }
    }
}
