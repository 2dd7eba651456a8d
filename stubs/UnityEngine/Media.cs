// Stand-in for UnityEngine's rendering, animation and sound components and for UnityEngine.UI.
// Nothing is drawn: art is blank placeholder textures of a set size, and each component keeps its
// state; sounds print a line when played or stopped. Written for this project; not Unity's code.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Texture : Object
    {
        public int width { get; protected set; }
        public int height { get; protected set; }
    }

    /// Blank placeholder art of a set size.
    public class Texture2D : Texture
    {
        public Texture2D(int width, int height) { this.width = width; this.height = height; }
    }

    public class Sprite : Object
    {
        public Texture2D texture { get; private set; }
        public Rect rect { get; private set; }
        public Rect textureRect => rect;
        public Vector2 pivot { get; private set; }

        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) =>
            new Sprite { texture = texture, rect = rect, pivot = pivot, name = texture?.name };
    }

    public class Material : Object
    {
        public Color color = Color.white;
        public Texture mainTexture;
        public Material() { }
        public Material(Material source) { color = source.color; mainTexture = source.mainTexture; name = source.name; }
    }

    public class Mesh : Object { }

    public class Renderer : Behaviour
    {
        public int sortingOrder;
        public Material sharedMaterial;
        [NonSerialized] Material _material;

        /// This renderer's own copy of its shared material.
        public Material material
        {
            get => _material ?? (_material = sharedMaterial == null ? new Material() : new Material(sharedMaterial));
            set => _material = value;
        }
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = Color.white;
    }

    public class MeshRenderer : Renderer { }
    public class TrailRenderer : Renderer { }

    public class Canvas : Behaviour
    {
        public Camera worldCamera;
    }

    public class CanvasRenderer : Component
    {
        public bool cull;
        [NonSerialized] internal Mesh mesh;
        public void SetMesh(Mesh mesh) => this.mesh = mesh;
        /// The mesh last handed over by SetMesh.
        public Mesh GetMesh() => mesh;
    }

    public class ParticleSystem : Component
    {
        [NonSerialized] bool playing;
        float radius = 1;

        public bool isPlaying => playing;
        public void Play() => playing = true;
        public void Stop() => playing = false;
        public ShapeModule shape => new ShapeModule(this);

        public struct ShapeModule
        {
            readonly ParticleSystem system;
            internal ShapeModule(ParticleSystem system) { this.system = system; }
            public float radius { get => system.radius; set => system.radius = value; }
        }
    }

    /// A legacy clip's state, only declared: its name is DragonBones' too.
    public class AnimationState { }

    /// Legacy clips: each one plays for length seconds of game time.
    public class Animation : Behaviour
    {
        public string clip = "default";
        public float length = 1;
        [NonSerialized] float end = -1;
        [NonSerialized] string current;

        public bool isPlaying => Time.time < end;
        public string playing => isPlaying ? current : null;
        public void Play() => Play(clip);
        public bool Play(string name) { current = name; end = Time.time + length; return true; }
        public void Stop() => end = -1;
    }

    /// Parameters only; the example stands in for the controller asset by attaching the events of
    /// its clips: when a parameter takes a value, a method is sent to this object after a delay.
    public class Animator : Behaviour
    {
        [NonSerialized] readonly Dictionary<string, object> values = new Dictionary<string, object>();
        List<ClipEvent> events = new List<ClipEvent>();

        [Serializable]
        class ClipEvent
        {
            public string parameter, method;
            public object value;
            public float delay;
        }

        public void AddClipEvent(string parameter, object value, float delay, string method) =>
            events.Add(new ClipEvent { parameter = parameter, value = value, delay = delay, method = method });

        public void SetInteger(string name, int value) => Set(name, value);
        public void SetBool(string name, bool value) => Set(name, value);
        public bool GetBool(string name) => values.TryGetValue(name, out object v) && (bool)v;

        void Set(string name, object value)
        {
            values[name] = value;
            foreach (ClipEvent e in events)
                if (e.parameter == name && e.value.Equals(value))
                    Engine.After(this, e.delay, () => gameObject.SendMessage(e.method));
        }
    }

    /// Blank: a placeholder clip lasts no time at all.
    public class AudioClip : Object
    {
        public float length;
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;
        [NonSerialized] bool playing;
        [NonSerialized] float end;

        public bool isPlaying => playing && (loop || Time.time < end);

        public void Play()
        {
            playing = true;
            end = Time.time + (clip == null ? 0 : clip.length);
            Engine.Print("[sound] " + clip?.name + (loop ? " (loop)" : ""));
        }

        public void Stop()
        {
            if (isPlaying) Engine.Print("[sound stop] " + clip?.name);
            playing = false;
        }
    }
}

namespace UnityEngine.UI
{
    public enum CanvasUpdate { Prelayout, Layout, PostLayout, PreRender, LatePreRender }

    public class VertexHelper
    {
        public void Clear() { }
    }

    /// Keeps color and material; when marked dirty, the frame loop rebuilds it at PreRender.
    public class Graphic : MonoBehaviour
    {
        public Color color = Color.white;
        [NonSerialized] internal bool dirty;
        [NonSerialized] Material _material;
        static Material defaultMaterial;

        public virtual Material material
        {
            get => _material ?? defaultMaterial ?? (defaultMaterial = new Material { mainTexture = new Texture2D(1, 1) });
            set { _material = value; SetMaterialDirty(); }
        }

        public virtual Texture mainTexture => material.mainTexture;

        public CanvasRenderer canvasRenderer => GetComponent<CanvasRenderer>() ?? gameObject.AddComponent<CanvasRenderer>();

        public virtual void SetMaterialDirty() => dirty = true;

        protected virtual void OnEnable() => SetMaterialDirty();

        public virtual void Rebuild(CanvasUpdate update)
        {
            if (update == CanvasUpdate.PreRender) OnPopulateMesh(new VertexHelper());
        }

        protected virtual void OnPopulateMesh(VertexHelper vh) => vh.Clear();
    }

    public class MaskableGraphic : Graphic { }

    public class Image : MaskableGraphic
    {
        public Sprite sprite;
        public override Texture mainTexture => sprite != null ? sprite.texture : base.mainTexture;
        public void SetNativeSize() { if (sprite != null && transform is RectTransform rt) rt.sizeDelta = sprite.rect.size; }
    }

    public class Text : MaskableGraphic
    {
        public string text = "";
    }

    public class Button : MonoBehaviour
    {
        public bool interactable = true;
        public ButtonClickedEvent onClick { get; } = new ButtonClickedEvent();

        public class ButtonClickedEvent : Events.UnityEvent { }
    }
}
