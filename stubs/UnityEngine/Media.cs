/*
 * Stand-in for the Unity engine (not the real engine): animation, sound, particles, rendering and
 * physics parts. Nothing is drawn or heard: each part keeps its state and "plays" for the length of
 * its clip in game time.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    /// <summary>An event of a clip: at its time the named message goes to the scripts of the animated object.</summary>
    public sealed class AnimationEvent
    {
        public float time;
        public string functionName;
    }

    public sealed class AnimationClip : Object
    {
        public float length { get; set; }
        internal AnimationEvent[] events = new AnimationEvent[0];
        public AnimationClip(string name, float length) { this.name = name; this.length = length; }
        public void AddEvent(AnimationEvent evt) { events = events.Append(evt).OrderBy(e => e.time).ToArray(); }
    }

    public sealed class Animation : Behaviour
    {
        public AnimationClip clip;
        public List<AnimationClip> clips = new List<AnimationClip>();
        [NoClone] string playing;
        [NoClone] float endTime;
        public bool isPlaying { get { return playing != null && Time.time < endTime; } }
        public bool Play() { return clip != null && Play(clip.name); }
        public bool Play(string animation)
        {
            var c = clip != null && clip.name == animation ? clip : clips.FirstOrDefault(x => x.name == animation);
            if (c == null) return false;
            playing = c.name;
            endTime = Time.time + c.length;
            return true;
        }
        public void Stop() { playing = null; }
    }

    public struct AnimatorStateInfo
    {
        public int fullPathHash { get; internal set; }
        public float normalizedTime { get; internal set; }
    }

    public class Animator : Behaviour
    {
        static readonly List<Animator> playing = new List<Animator>();
        [NoClone] readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
        [NoClone] float stateStart;
        [NoClone] AnimationClip clip;
        [NoClone] int nextEvent;
        /// <summary>
        /// The clips of its controller: a state, or a trigger that leads to one, plays the clip of its name; while a bool
        /// parameter B is set, a state S plays the clip "B.S" where there is one (S in the sub-state machine that B leads to).
        /// </summary>
        public List<AnimationClip> clips = new List<AnimationClip>();
        public string CurrentState { get; private set; }
        public void SetBool(string name, bool value) { bools[name] = value; }
        public bool GetBool(string name) { return bools.TryGetValue(name, out var v) && v; }
        public void SetTrigger(string name)
        {
            if (clips.Any(c => c.name == name)) Play(name);
        }
        public void Play(string stateName) { CurrentState = stateName; stateStart = Time.time; StartClip(); }
        public void Play(int stateNameHash, int layer, float normalizedTime)
        {
            CurrentState = states.TryGetValue(stateNameHash, out var n) ? n : null;
            stateStart = Time.time - normalizedTime;
            StartClip();
        }

        void StartClip()
        {
            clip = clips.FirstOrDefault(c => bools.Any(b => b.Value && c.name == b.Key + "." + CurrentState)) ?? clips.FirstOrDefault(c => c.name == CurrentState);
            float elapsed = Time.time - stateStart;
            nextEvent = clip == null ? 0 : clip.events.Count(e => e.time < elapsed);
            if (clip != null && !playing.Contains(this)) playing.Add(this);
        }

        /// <summary>Each frame: the events of the playing clips whose time has come go to the scripts of their objects.</summary>
        internal static void Tick()
        {
            foreach (var a in playing.ToList())
            {
                if (a.owner == null || a.isDestroyed || a.clip == null || a.nextEvent >= a.clip.events.Length) { playing.Remove(a); continue; }
                if (!a.isActiveAndEnabled) continue;
                var clip = a.clip;
                while (a.clip == clip && a.nextEvent < clip.events.Length && clip.events[a.nextEvent].time <= Time.time - a.stateStart)
                {
                    var name = clip.events[a.nextEvent++].functionName;
                    foreach (var mb in a.GetComponents<MonoBehaviour>()) Engine.Send(mb, name);
                }
            }
        }

        internal static void Reset() { playing.Clear(); }
        static readonly Dictionary<int, string> states = new Dictionary<int, string>();
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
        {
            int hash = CurrentState == null ? 0 : CurrentState.GetHashCode();
            if (CurrentState != null) states[hash] = CurrentState;
            return new AnimatorStateInfo { fullPathHash = hash, normalizedTime = Time.time - stateStart };
        }
    }

    public sealed class AudioClip : Object
    {
        public float length { get; private set; }
        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
        {
            return new AudioClip { name = name, length = (float)lengthSamples / frequency };
        }
    }

    public sealed class AudioSource : Behaviour
    {
        [NoClone] float startTime = float.NegativeInfinity;
        [NoClone] bool playing;
        public AudioClip clip { get; set; }
        public bool loop { get; set; }
        public float volume { get; set; } = 1;
        public bool isPlaying { get { return playing && clip != null && (loop || Time.time < startTime + clip.length); } }
        public void Play() { playing = true; startTime = Time.time; }
        public void Stop() { playing = false; }
    }

    public sealed class AudioListener : Behaviour { }

    public sealed class ParticleSystem : Component
    {
        [NoClone] float endTime = float.NegativeInfinity;
        public float duration { get; set; } = 1;
        public bool loop { get; set; }
        public float startRotation { get; set; }
        public bool isPlaying { get { return loop ? endTime == float.PositiveInfinity : Time.time < endTime; } }
        public void Play() { endTime = loop ? float.PositiveInfinity : Time.time + duration; }
        public void Stop() { endTime = float.NegativeInfinity; }
    }

    public class Renderer : Component
    {
        [NoClone] Material instance;
        public bool enabled { get; set; } = true;
        public Material sharedMaterial { get; set; }
        public Material material
        {
            get
            {
                if (instance == null) instance = sharedMaterial == null ? new Material((Shader)null) : new Material(sharedMaterial);
                return instance;
            }
            set { instance = value; sharedMaterial = value; }
        }
    }
    public class MeshRenderer : Renderer { }
    public sealed class SpriteRenderer : Renderer { public Sprite sprite { get; set; } }

    public class Shader : Object
    {
        static readonly string[] builtIn = { "Sprites/Default", "Unlit/Texture" };
        static readonly Dictionary<string, int> ids = new Dictionary<string, int>();
        /// <summary>
        /// Only the two names in builtIn are found. Any other name gives null in this stub, where
        /// Unity finds any shader that the build includes.
        /// </summary>
        public static Shader Find(string name) { return builtIn.Contains(name) ? new Shader { name = name } : null; }
        public static int PropertyToID(string name)
        {
            lock (ids) { if (!ids.TryGetValue(name, out var id)) ids[name] = id = ids.Count + 1; return id; }
        }
    }

    public class Material : Object
    {
        [NoClone] readonly Dictionary<int, float> floats = new Dictionary<int, float>();
        public Texture mainTexture { get; set; }
        public Material(Shader shader) { name = shader?.name ?? ""; }
        public Material(Material source) { mainTexture = source.mainTexture; name = source.name; floats = new Dictionary<int, float>(source.floats); }
        public void SetFloat(int nameID, float value) { floats[nameID] = value; }
        public float GetFloat(int nameID) { return floats.TryGetValue(nameID, out var v) ? v : 0; }
        public float GetFloat(string name) { return GetFloat(Shader.PropertyToID(name)); }
    }

    public class Texture : Object
    {
        public virtual int width { get; set; }
        public virtual int height { get; set; }
    }
    public enum TextureFormat { RGBA32 = 4 }
    public sealed class Texture2D : Texture
    {
        public Texture2D(int width, int height) : this(width, height, TextureFormat.RGBA32, false) { }
        public Texture2D(int width, int height, TextureFormat textureFormat, bool mipChain) { this.width = width; this.height = height; }
        /// <summary>Takes the size from a PNG's header; other data is refused, as Unity refuses what it can't decode.</summary>
        public bool LoadImage(byte[] data)
        {
            byte[] signature = { 137, 80, 78, 71, 13, 10, 26, 10 };
            // Only data that starts with the PNG signature is accepted. JPG data, which Unity's
            // LoadImage also decodes, takes the 8×8 failure path here. No pixel data is read even
            // on success; only the header's size fields are used.
            if (data == null || data.Length < 24 || !data.Take(8).SequenceEqual(signature)) { width = height = 8; return false; }
            width = data[16] << 24 | data[17] << 16 | data[18] << 8 | data[19];
            height = data[20] << 24 | data[21] << 16 | data[22] << 8 | data[23];
            return true;
        }
    }
    public class RenderTexture : Texture
    {
        /// <summary>The material the last blit drew through.</summary>
        public Material blitMaterial;
    }
    public static class Graphics
    {
        public static void Blit(Texture source, RenderTexture dest, Material mat)
        {
            if (dest == null) return;
            // No pixels are copied or drawn. The destination only records which material the blit
            // used, and a null mat from the plain overload overwrites an earlier material.
            dest.blitMaterial = mat;
        }
        /// <summary>A plain copy: no material drew it.</summary>
        public static void Blit(Texture source, RenderTexture dest) { Blit(source, dest, null); }
    }

    public sealed class Sprite : Object
    {
        public Texture2D texture { get; private set; }
        /// <summary>
        /// The rect and pivot are ignored in this stub, and the sprite keeps only its texture.
        /// Unity's sprite takes its area and pivot from them.
        /// </summary>
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) { return new Sprite { texture = texture }; }
    }

    public sealed class Mesh : Object
    {
        Vector3[] verts = new Vector3[0];
        Vector2[] uvs = new Vector2[0];
        public Vector3[] vertices { get { return (Vector3[])verts.Clone(); } set { verts = (Vector3[])value.Clone(); } }
        public Vector2[] uv { get { return (Vector2[])uvs.Clone(); } set { uvs = (Vector2[])value.Clone(); } }
        public Vector3[] normals { get; set; }
        public Vector4[] tangents { get; set; }
        public Color32[] colors32 { get; set; }
        public int[] triangles { get; set; }
        public Bounds bounds { get; set; }
        public int vertexCount { get { return verts.Length; } }
        public void Clear() { verts = new Vector3[0]; uvs = new Vector2[0]; normals = null; tangents = null; colors32 = null; triangles = null; }
        public void MarkDynamic() { }
    }
    public sealed class MeshFilter : Component
    {
        public Mesh mesh { get; set; }
    }

    public class Collider : Component { public bool enabled { get; set; } = true; }
    public class BoxCollider : Collider { public Vector3 center { get; set; } public Vector3 size { get; set; } = Vector3.one; }
    public class MeshCollider : Collider { }

    public enum ForceMode { Acceleration = 5 }
    public class Rigidbody : Component
    {
        public Vector3 angularVelocity { get; set; }
        public float maxAngularVelocity { get; set; } = 7;
        /// <summary>Angular acceleration applied for one physics step of the frame's length.</summary>
        public void AddRelativeTorque(Vector3 torque, ForceMode mode)
        {
            // The mode argument is ignored, and the angular velocity changes at once. Unity
            // applies torque during the next physics step.
            var v = angularVelocity + transform.rotation * torque * Time.deltaTime;
            angularVelocity = v.magnitude > maxAngularVelocity ? v / v.magnitude * maxAngularVelocity : v;
        }
    }

    public struct UILineInfo { public int startCharIdx; }
    public sealed class TextGenerator
    {
        readonly List<UILineInfo> lineList = new List<UILineInfo>();
        public IList<UILineInfo> lines { get { return lineList; } }
        public int lineCount { get { return lineList.Count; } }
        /// <summary>Breaks the text into lines of at most that many characters, at spaces where it can.</summary>
        internal void Populate(string text, int charsPerLine)
        {
            lineList.Clear();
            int start = 0;
            text = text ?? "";
            do
            {
                lineList.Add(new UILineInfo { startCharIdx = start });
                if (text.Length - start <= charsPerLine) break;
                int cut = text.LastIndexOf(' ', start + charsPerLine, charsPerLine);
                start = cut > start ? cut + 1 : start + charsPerLine;
            } while (start < text.Length);
        }
    }
}
