/*
 * Stand-in for the 2D Toolkit plug-in (not the real plug-in): sprites, sprite collections, text
 * meshes and UI items. Missing art is a blank placeholder: a collection makes an empty quad for any
 * sprite it is asked to show.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// Imitates tk2d sprites, sprite collections, text meshes and UI controls so that scenes run
/// without the plug-in. It differs from tk2d in one main way. In tk2d, SetSprite with a name the
/// collection lacks logs an error and returns false. Here, SetSprite by name adds a blank 64 by 64
/// quad under that name to the collection and shows it, so a name never fails.
/// </summary>
public class tk2dSpriteDefinition
{
    public string name;
    public Vector3[] positions, normals = new Vector3[0], untrimmedBoundsData;
    public Vector4[] tangents = new Vector4[0];
    public Vector2[] uvs;
    public Vector2 texelSize = new Vector2(1, 1);
    public int[] indices;
    public Material materialInst;

    /// <summary>A blank quad of the given size, centred on the origin.</summary>
    public static tk2dSpriteDefinition Blank(string name, float width = 64, float height = 64)
    {
        float w = width / 2, h = height / 2;
        return new tk2dSpriteDefinition
        {
            name = name,
            positions = new[] { new Vector3(-w, -h, 0), new Vector3(w, -h, 0), new Vector3(-w, h, 0), new Vector3(w, h, 0) },
            uvs = new[] { new Vector2(0, 0), new Vector2(1, 0), new Vector2(0, 1), new Vector2(1, 1) },
            indices = new[] { 0, 3, 1, 2, 3, 0 },
            untrimmedBoundsData = new[] { Vector3.zero, new Vector3(width, height, 0) },
            materialInst = new Material(Shader.Find("Sprites/Default")),
        };
    }
}

public class tk2dSpriteCollectionData : MonoBehaviour
{
    internal List<tk2dSpriteDefinition> definitions = new List<tk2dSpriteDefinition>();
    /// <summary>
    /// Returns a fresh copy of the list each time, so writing into the array changes nothing. In
    /// tk2d, spriteDefinitions is a field that holds the collection's own array.
    /// </summary>
    public tk2dSpriteDefinition[] spriteDefinitions { get { return definitions.ToArray(); } }
    public int Count { get { return definitions.Count; } }
    public int GetSpriteIdByName(string name, int defaultValue)
    {
        int i = definitions.FindIndex(d => d.name == name);
        return i < 0 ? defaultValue : i;
    }
    /// <summary>The id of that sprite, made as a blank placeholder when the collection lacks it.</summary>
    internal int PlaceholderId(string name)
    {
        int i = GetSpriteIdByName(name, -1);
        if (i >= 0) return i;
        definitions.Add(tk2dSpriteDefinition.Blank(name));
        return definitions.Count - 1;
    }
}

public class tk2dSpriteCollectionSize { }

public abstract class tk2dBaseSprite : MonoBehaviour
{
    [SerializeField] protected tk2dSpriteCollectionData collection;
    protected tk2dSpriteCollectionData collectionInst;
    [SerializeField] protected int _spriteId;
    [SerializeField] protected Color _color = Color.white;
    [SerializeField] protected Vector3 _scale = Vector3.one;
    [SerializeField] protected int renderLayer;
    protected Mesh meshColliderMesh;

    public tk2dSpriteCollectionData Collection { get { return collection; } }
    public int spriteId { get { return _spriteId; } set { _spriteId = value; Build(); } }
    public Color color { get { return _color; } set { _color = value; UpdateColors(); } }
    public Vector3 scale { get { return _scale; } set { _scale = value; UpdateVertices(); } }
    public int SortingOrder { get { return renderLayer; } set { renderLayer = value; } }
    public tk2dSpriteDefinition CurrentSprite
    {
        get
        {
            var c = collectionInst ?? collection;
            return c != null && _spriteId >= 0 && _spriteId < c.Count ? c.definitions[_spriteId] : null;
        }
    }

    protected void Awake() { collectionInst = collection; }

    public bool SetSprite(int newSpriteId)
    {
        var c = collectionInst ?? collection;
        if (c == null || newSpriteId < 0 || newSpriteId >= c.Count) return false;
        _spriteId = newSpriteId;
        Build();
        return true;
    }
    public bool SetSprite(string spriteName) { return SetSprite(collectionInst ?? collection, spriteName); }
    public bool SetSprite(tk2dSpriteCollectionData newCollection, string spriteName)
    {
        if (newCollection == null) return false;
        collection = collectionInst = newCollection;
        return SetSprite(newCollection.PlaceholderId(spriteName));
    }

    public abstract void Build();
    public virtual void ForceBuild() { if (CurrentSprite != null) Build(); }
    public virtual void ReshapeBounds(Vector3 dMin, Vector3 dMax) { }
    public void ForceCreateCollider() { CreateCollider(); }
    protected void CreateCollider() { if (GetComponent<Collider>() == null) gameObject.AddComponent<BoxCollider>().size = GetBounds().size; }
    protected abstract void UpdateGeometry();
    protected abstract void UpdateColors();
    protected abstract void UpdateVertices();
    protected abstract int GetCurrentVertexCount();
    protected virtual void UpdateMaterial() { }
    protected int GetNumVertices() { return CurrentSprite.positions.Length; }

    protected virtual void SetPositions(Vector3[] positions, Vector3[] normals, Vector4[] tangents)
    {
        var sprite = CurrentSprite;
        for (int i = 0; i < positions.Length; i++) positions[i] = Vector3.Scale(sprite.positions[i], _scale);
        for (int i = 0; i < normals.Length; i++) normals[i] = sprite.normals[i];
        for (int i = 0; i < tangents.Length; i++) tangents[i] = sprite.tangents[i];
    }
    protected void SetColors(Color32[] dest) { Color32 c = _color; for (int i = 0; i < dest.Length; i++) dest[i] = c; }

    public Bounds GetBounds()
    {
        var sprite = CurrentSprite;
        if (sprite == null) return new Bounds();
        Vector3 min = sprite.positions[0], max = min;
        foreach (var p in sprite.positions)
        {
            min = new Vector3(Math.Min(min.x, p.x), Math.Min(min.y, p.y), Math.Min(min.z, p.z));
            max = new Vector3(Math.Max(max.x, p.x), Math.Max(max.y, p.y), Math.Max(max.z, p.z));
        }
        min = Vector3.Scale(min, _scale); max = Vector3.Scale(max, _scale);
        return new Bounds((min + max) * 0.5f, max - min);
    }
    /// <summary>
    /// Returns the bounds unchanged, unlike tk2d, which moves the centre's z by the render layer.
    /// </summary>
    protected static Bounds AdjustedMeshBounds(Bounds bounds, int renderLayer) { return bounds; }

    public static T AddComponent<T>(GameObject go, tk2dSpriteCollectionData spriteCollection, int spriteId) where T : tk2dBaseSprite
    {
        var sprite = go.AddComponent<T>();
        sprite.collection = sprite.collectionInst = spriteCollection;
        sprite.SetSprite(spriteId);
        return sprite;
    }
    public static T AddComponent<T>(GameObject go, tk2dSpriteCollectionData spriteCollection, string spriteName) where T : tk2dBaseSprite
    {
        var sprite = go.AddComponent<T>();
        sprite.SetSprite(spriteCollection, spriteName);
        return sprite;
    }
    public static GameObject CreateFromTexture<T>(Texture texture, tk2dSpriteCollectionSize size, Rect region, Vector2 anchor) where T : tk2dBaseSprite
    {
        var go = new GameObject(texture != null ? texture.name : "Sprite");
        var data = go.AddComponent<tk2dSpriteCollectionData>();
        data.definitions.Add(tk2dSpriteDefinition.Blank(go.name, region.width, region.height));
        AddComponent<T>(go, data, 0);
        return go;
    }
}

/// <summary>A sprite; with no renderer here, its mesh holds what would be drawn.</summary>
[RequireComponent(typeof(MeshRenderer), typeof(MeshFilter))]
public class tk2dSprite : tk2dBaseSprite
{
    public override void Build()
    {
        var sprite = CurrentSprite;
        if (sprite == null) return;
        var filter = GetComponent<MeshFilter>();
        if (filter.mesh == null) filter.mesh = new Mesh();
        var positions = new Vector3[sprite.positions.Length];
        SetPositions(positions, new Vector3[0], new Vector4[0]);
        filter.mesh.Clear();
        filter.mesh.vertices = positions;
        filter.mesh.uv = sprite.uvs;
        filter.mesh.triangles = sprite.indices;
        filter.mesh.bounds = GetBounds();
    }
    protected override void UpdateGeometry() { Build(); }
    /// <summary>
    /// Does nothing, unlike tk2d, which writes the colour into the mesh. The color setter here only
    /// stores the value.
    /// </summary>
    protected override void UpdateColors() { }
    protected override void UpdateVertices() { Build(); }
    protected override int GetCurrentVertexCount() { return CurrentSprite == null ? 0 : CurrentSprite.positions.Length; }
}

[RequireComponent(typeof(MeshRenderer), typeof(MeshFilter))]
public class tk2dTextMesh : MonoBehaviour
{
    [SerializeField] string _text = "";
    public string text { get { return _text; } set { _text = value ?? ""; } }
    public Color color { get; set; } = Color.white;
    public int wordWrapWidth { get; set; }
    internal int maxChars { get; set; } = 255;
    public Vector3 scale { get; set; } = Vector3.one;
    /// <summary>Width and height of one character cell, in local units.</summary>
    internal float characterWidth = 10, lineHeight = 20;
    public string FormattedText { get { return string.Join("\n", Lines(_text)); } }
    /// <summary>
    /// Empty here, unlike tk2d, where Commit rebuilds the mesh from the text. This stub only
    /// measures text through Lines.
    /// </summary>
    public void Commit() { }
    public int NumTotalCharacters() { return _text.Length; }
    public int NumDrawnCharacters() { return Math.Min(_text.Length, maxChars); }

    /// <summary>Splits into lines at newlines and, with word wrap on, where a line passes wordWrapWidth.</summary>
    List<string> Lines(string str)
    {
        var lines = new List<string>();
        foreach (var raw in (str ?? "").Split('\n'))
        {
            var line = raw;
            int perLine = wordWrapWidth > 0 ? Math.Max(1, (int)(wordWrapWidth / characterWidth)) : int.MaxValue;
            while (line.Length > perLine)
            {
                int cut = line.LastIndexOf(' ', perLine);
                if (cut <= 0) cut = perLine;
                lines.Add(line.Substring(0, cut));
                line = line.Substring(cut).TrimStart(' ');
            }
            lines.Add(line);
        }
        return lines;
    }
    public Bounds GetEstimatedMeshBoundsForString(string str)
    {
        var lines = Lines(str);
        float width = lines.Max(l => l.Length) * characterWidth * scale.x;
        float height = lines.Count * lineHeight * scale.y;
        return new Bounds(new Vector3(width / 2, -height / 2, 0), new Vector3(width, height, 0));
    }
}

public class tk2dUIItem : MonoBehaviour
{
    public event Action OnDown, OnUp, OnClick;
    /// <summary>Like tk2d: on a click, the named method is sent to every script on this target.</summary>
    public GameObject sendMessageTarget;
    public string SendMessageOnClickMethodName = "";

    /// <summary>A press and release on the item, as the player's click would make them.</summary>
    public void SimulateClick()
    {
        OnDown?.Invoke();
        OnUp?.Invoke();
        OnClick?.Invoke();
        if (sendMessageTarget != null && !string.IsNullOrEmpty(SendMessageOnClickMethodName))
            foreach (var mb in sendMessageTarget.GetComponents<MonoBehaviour>())
                if (!Engine.Send(mb, SendMessageOnClickMethodName, this)) Engine.Send(mb, SendMessageOnClickMethodName);
    }
}

public class tk2dUIBaseItemControl : MonoBehaviour
{
    protected static void Send(GameObject target, string method, object control)
    {
        if (target == null || string.IsNullOrEmpty(method)) return;
        foreach (var mb in target.GetComponents<MonoBehaviour>()) Engine.Send(mb, method, control);
    }
}
public class tk2dUIHoverItem : tk2dUIBaseItemControl { }
/// <summary>A slider: a new value, as a drag sets it, sends the named method with the slider to the target.</summary>
public class tk2dUIScrollbar : tk2dUIBaseItemControl
{
    float value;
    public GameObject sendMessageTarget;
    public string SendMessageOnScrollMethodName = "";
    public float Value
    {
        get { return value; }
        set { this.value = value; Send(sendMessageTarget, SendMessageOnScrollMethodName, this); }
    }
}

/// <summary>A toggle: a click on its item turns it over and sends the named method with the toggle to the target.</summary>
public class tk2dUIToggleButton : tk2dUIBaseItemControl
{
    public GameObject sendMessageTarget;
    public string SendMessageOnToggleMethodName = "";
    public bool IsOn { get; set; }
    public tk2dUIItem uiItem;
    void Awake()
    {
        if (uiItem == null) uiItem = GetComponent<tk2dUIItem>();
        if (uiItem != null) uiItem.OnClick += () => { IsOn = !IsOn; Send(sendMessageTarget, SendMessageOnToggleMethodName, this); };
    }
}
public class tk2dUIProgressBar : tk2dUIBaseItemControl { public float Value { get; set; } }
public class tk2dUITextInput : tk2dUIBaseItemControl
{
    public string emptyDisplayText = "";
    public string Text { get; set; } = "";
}

public class tk2dUIManager : MonoBehaviour
{
    static tk2dUIManager instance;
    public static tk2dUIManager Instance__NoCreate { get { return instance != null ? instance : (instance = FindObjectOfType<tk2dUIManager>()); } }
    public static tk2dUIManager Instance { get { return Instance__NoCreate ?? (instance = new GameObject("tk2dUIManager").AddComponent<tk2dUIManager>()); } }
    void Awake() { instance = this; }
}

public class tk2dCamera : MonoBehaviour
{
    static tk2dCamera instance;
    internal int nativeResolutionWidth = 1024, nativeResolutionHeight = 768;
    public static tk2dCamera Instance { get { return instance != null ? instance : (instance = FindObjectOfType<tk2dCamera>()); } }
    public Vector2 NativeResolution { get { return new Vector2(nativeResolutionWidth, nativeResolutionHeight); } }
    void Awake() { instance = this; }
}

/// <summary>A button's look; a disabled button takes no clicks.</summary>
public class tk2dSpriteButton : MonoBehaviour
{
    public enum eButtonState { kNormal, kDisabled, kOn, kOff }
    eButtonState state;
    public eButtonState ButtonState
    {
        get { return state; }
        set
        {
            state = value;
            var item = GetComponent<tk2dUIItem>();
            if (item != null) item.enabled = value != eButtonState.kDisabled;
        }
    }
}

public class tk2dSpriteAnimationClip { }

public class tk2dSpriteAnimation : MonoBehaviour { }

public class tk2dSpriteAnimator : MonoBehaviour
{
    public tk2dSpriteAnimation Library { get; set; }
    public bool playAutomatically { get; set; } = true;
    /// <summary>
    /// Plays nothing, unlike tk2d, which starts the named clip from the animation library.
    /// </summary>
    public void Play(string name) { }
}
