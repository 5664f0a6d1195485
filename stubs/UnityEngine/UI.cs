/*
 * Stand-in for the Unity engine (not the real engine): UI, events, scene manager, pointer events
 * and post-processing types.
 */
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class ScriptableObject : Object { }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    [System.Serializable]
    public class UnityEvent
    {
        /// <summary>A call the scene file holds: a method of a script by name; a copy of the object calls its own script.</summary>
        [System.Serializable]
        class PersistentCall
        {
            public MonoBehaviour target;
            public string methodName;
        }

        [System.NonSerialized] List<UnityAction> listeners;
        List<PersistentCall> calls = new List<PersistentCall>();
        public void AddListener(UnityAction call) { (listeners ?? (listeners = new List<UnityAction>())).Add(call); }
        public void AddPersistentListener(MonoBehaviour target, string methodName) { calls.Add(new PersistentCall { target = target, methodName = methodName }); }
        public void Invoke()
        {
            foreach (var c in calls.ToList()) if (c.target != null) Engine.Send(c.target, c.methodName);
            if (listeners != null) foreach (var l in listeners.ToList()) l();
        }
    }
}

namespace UnityEngine.UI
{
    public class Text : MonoBehaviour
    {
        readonly TextGenerator generator = new TextGenerator();
        public virtual string text { get; set; } = "";
        public virtual Color color { get; set; } = Color.black;
        /// <summary>How many characters fit on a line of this text box.</summary>
        public int charsPerLine = 40;
        public TextGenerator cachedTextGenerator { get { generator.Populate(text, charsPerLine); return generator; } }
    }

    public class Image : MonoBehaviour
    {
        public Sprite sprite { get; set; }
    }

    public class Button : MonoBehaviour
    {
        [SerializeField] Events.UnityEvent m_OnClick = new Events.UnityEvent();
        public bool interactable { get; set; } = true;
        public Events.UnityEvent onClick { get { return m_OnClick; } }
    }

    public sealed class Canvas : Behaviour
    {
        /// <summary>Text lines are laid out when they are asked for, so there is nothing left to do here.</summary>
        public static void ForceUpdateCanvases() { }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
    }

    public static class SceneManager
    {
        public static Scene GetActiveScene() { return new Scene { name = Engine.SceneName }; }
    }
}

namespace UnityEngine.EventSystems
{
    public interface IEventSystemHandler { }
    public interface IPointerEnterHandler : IEventSystemHandler { void OnPointerEnter(PointerEventData eventData); }
    public interface IPointerExitHandler : IEventSystemHandler { void OnPointerExit(PointerEventData eventData); }
    public interface IPointerClickHandler : IEventSystemHandler { void OnPointerClick(PointerEventData eventData); }
    public class PointerEventData { }
}

namespace UnityEngine.PostProcessing
{
    public class PostProcessingProfile : ScriptableObject { }
    public class PostProcessingBehaviour : MonoBehaviour { public PostProcessingProfile profile; }
    public static class GraphicsUtils
    {
        public static void Destroy(Object obj) { Object.Destroy(obj); }
    }
}

namespace UnityEngine.Rendering { internal static class Placeholder { } }
namespace UnityEngine.SocialPlatforms { internal static class Placeholder { } }
