// A plain stand-in for the engine's renderers, materials, cameras, particle systems and animators,
// written from the game's callers. Nothing is drawn: these keep the state the game sets so the
// host and tests can read it back.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Sprite : Object { }

    public class Material : Object
    {
        // Texture offsets and colours by shader property; the sprite and tile shaders the scenes
        // use have _MainTex and _Color.
        readonly Dictionary<string, Vector2> offsets = new Dictionary<string, Vector2> { { "_MainTex", Vector2.zero } };
        readonly Dictionary<string, Color> colors = new Dictionary<string, Color> { { "_Color", Color.white } };
        internal Renderer owner;

        // The copy Renderer.material makes for its renderer alone.
        internal Material(Material source, Renderer owner)
        {
            this.owner = owner;
            if (source == null) return;
            name = source.name + " (Instance)";
            offsets = new Dictionary<string, Vector2>(source.offsets);
            colors = new Dictionary<string, Color>(source.colors);
        }

        public bool HasProperty(string name) { return offsets.ContainsKey(name) || colors.ContainsKey(name); }
        public void SetTextureOffset(string name, Vector2 value) { offsets[name] = value; }
        public Vector2 GetTextureOffset(string name) { Vector2 v; return offsets.TryGetValue(name, out v) ? v : Vector2.zero; }
        public void SetColor(string name, Color value) { colors[name] = value; }
        public Color GetColor(string name) { Color c; return colors.TryGetValue(name, out c) ? c : Color.clear; }
    }

    public class Renderer : Component
    {
        public bool enabled { get; set; } = true;
        public int sortingOrder { get; set; }
        public Material sharedMaterial { get; set; }

        // The first read gives this renderer its own copy, so the other users of the shared
        // material are untouched.
        public Material material
        {
            get
            {
                if (sharedMaterial == null || sharedMaterial.owner != this) sharedMaterial = new Material(sharedMaterial, this);
                return sharedMaterial;
            }
        }
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite { get; set; }
        public Color color { get; set; } = Color.white;
        public bool flipX { get; set; }
    }

    public class MeshRenderer : Renderer { }

    public class Camera : Behaviour
    {
        public float orthographicSize { get; set; } = 5f;
        public int cullingMask { get; } = -1;

        // Looked up on each call: the first enabled camera on an active object tagged MainCamera.
        public static Camera main
        {
            get
            {
                foreach (Camera c in Engine.AllComponents<Camera>())
                    if (c.enabled && c.gameObject.activeInHierarchy && c.CompareTag("MainCamera")) return c;
                return null;
            }
        }
    }

    public class ParticleSystem : Component
    {
        bool playing, emitting = true;

        public float startLifetime { get; set; } = 5f;

        // Plays on once started, until its object is deactivated; an inactive object plays nothing.
        public bool isPlaying
        {
            get
            {
                if (playing && !gameObject.activeInHierarchy) playing = false;
                return playing;
            }
        }

        public void Play() { if (gameObject.activeInHierarchy) playing = true; }

        public EmissionModule emission { get { return new EmissionModule(this); } }
        public SubEmittersModule subEmitters { get { return new SubEmittersModule(); } }

        // Modules are handles: a copy still writes through to its system.
        public struct EmissionModule
        {
            readonly ParticleSystem ps;
            internal EmissionModule(ParticleSystem ps) { this.ps = ps; }
            public bool enabled { get { return ps.emitting; } set { ps.emitting = value; } }
        }

        // No scene gives a system a collision sub-emitter.
        public struct SubEmittersModule
        {
            public ParticleSystem collision0 { get { return null; } }
        }
    }

    public class RuntimeAnimatorController : Object { }

    // Parameters only: the state machines are engine assets, run by the host where a job needs them.
    public class Animator : Behaviour
    {
        readonly Dictionary<int, bool> bools = new Dictionary<int, bool>();
        readonly Dictionary<int, int> ints = new Dictionary<int, int>();

        public RuntimeAnimatorController runtimeAnimatorController { get; set; }

        // FNV-1a over the characters: the same name gives the same id in every run.
        public static int StringToHash(string name)
        {
            uint h = 2166136261;
            foreach (char c in name) { h ^= c; h *= 16777619; }
            return (int)h;
        }

        public void SetBool(int id, bool value) { bools[id] = value; }
        public bool GetBool(int id) { bool v; return bools.TryGetValue(id, out v) && v; }
        public void SetInteger(int id, int value) { ints[id] = value; }
        public int GetInteger(int id) { int v; return ints.TryGetValue(id, out v) ? v : 0; }
        // No state machine consumes triggers here: a trigger stays set, and GetBool reads it.
        public void SetTrigger(int id) { bools[id] = true; }
    }
}
