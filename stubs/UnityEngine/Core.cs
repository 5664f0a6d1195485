/*
 * Stand-in for the Unity engine (not the real engine): time, application, camera, input, logging,
 * attributes and yield instructions.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public static class Time
    {
        /// <summary>
        /// Fixed at Engine.FrameTime (0.02 s) and set back to it every frame; Unity's deltaTime
        /// measures how long the last frame really took.
        /// </summary>
        public static float deltaTime { get; internal set; } = Engine.FrameTime;
        internal static double exactTime;
        public static float time { get { return (float)exactTime; } }
    }

    public enum RuntimePlatform { IPhonePlayer = 8, Android = 11, LinuxPlayer = 13 }

    public static class Application
    {
        /// <summary>
        /// Always LinuxPlayer here, whatever the host; Unity reports the platform the player
        /// actually runs on.
        /// </summary>
        public static RuntimePlatform platform { get { return RuntimePlatform.LinuxPlayer; } }
        public static string streamingAssetsPath { get { return Path.Combine(AppContext.BaseDirectory, "StreamingAssets"); } }
        /// <summary>The save folder: GAME_DATA_PATH when set, else a folder in the user's local data.</summary>
        public static string persistentDataPath
        {
            get
            {
                var path = Environment.GetEnvironmentVariable("GAME_DATA_PATH")
                    ?? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.Create), "time-manager-game");
                Directory.CreateDirectory(path);
                return path;
            }
        }
        public static int loadedLevel { get { return Engine.SceneIndex; } }
        public static string loadedLevelName { get { return Engine.SceneName; } }
        public static void LoadLevel(string name) { Engine.RequestLoad(name); }
        public static void LoadLevel(int index) { Engine.RequestLoad(Engine.SceneAt(index)); }
        public static void Quit() { Engine.QuitRequested = true; }
    }

    /// <summary>The screen's size, as a player build takes it from -screen-width and -screen-height.</summary>
    public static class Screen
    {
        public static int width = 1920, height = 1080;
    }

    public sealed class Camera : Behaviour
    {
        public float aspect { get; set; } = (float)Screen.width / Screen.height;
        /// <summary>
        /// Returns whatever Camera FindObjectOfType finds, ignoring the MainCamera tag and enabled
        /// state that Unity's Camera.main requires.
        /// </summary>
        public static Camera main { get { return Object.FindObjectOfType<Camera>(); } }
    }

    public static class Debug
    {
        /// <summary>Where the log goes; the start program and tests may redirect it.</summary>
        public static TextWriter Output = Console.Out;
        public static void Log(object message) { Output.WriteLine(message); }
        public static void LogError(object message) { Console.Error.WriteLine("Error: " + message); }
    }

    public enum KeyCode { UpArrow = 273, DownArrow = 274 }

    public static class Input
    {
        internal static readonly HashSet<KeyCode> heldKeys = new HashSet<KeyCode>();
        /// <summary>Presses or releases a key, as the player's keyboard would.</summary>
        public static void SetKey(KeyCode key, bool held) { if (held) heldKeys.Add(key); else heldKeys.Remove(key); }
        public static bool GetKey(KeyCode key) { return heldKeys.Contains(key); }
    }

    public enum CursorMode { Auto }
    public static class Cursor
    {
        /// <summary>There is no pointer here to draw.</summary>
        public static void SetCursor(Texture2D texture, Vector2 hotspot, CursorMode cursorMode) { }
    }

    [Flags] public enum HideFlags { DontSave = 52 }
    public enum PrimitiveType { Cube = 3 }

    public class YieldInstruction { }
    public sealed class Coroutine : YieldInstruction
    {
        internal System.Collections.IEnumerator routine;
        internal MonoBehaviour owner;
        internal string methodName;
        internal bool done;
        internal int yieldFrame;
        internal double resumeTime;
        internal Coroutine waitFor;
    }
    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }
    public sealed class WaitForFixedUpdate : YieldInstruction { }

    /// <summary>Reads file:// addresses at once; there is no network here.</summary>
    public class WWW
    {
        readonly byte[] data;
        public WWW(string url)
        {
            // A missing or unreadable file leaves empty data, so text is empty and nothing reports
            // the failure; Unity's WWW reports it in its error property.
            try { data = File.ReadAllBytes(url.StartsWith("file://") ? url.Substring(7) : url); }
            catch (Exception) { data = new byte[0]; }
        }
        public string text { get { return System.Text.Encoding.UTF8.GetString(data); } }
        public Texture2D texture { get { var t = new Texture2D(2, 2, TextureFormat.RGBA32, false); t.LoadImage(data); return t; } }
    }

    [AttributeUsage(AttributeTargets.Field)] public sealed class SerializeField : Attribute { }
    [AttributeUsage(AttributeTargets.Field)] public sealed class HideInInspector : Attribute { }
    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public class HeaderAttribute : Attribute { public readonly string header; public HeaderAttribute(string header) { this.header = header; } }
    [AttributeUsage(AttributeTargets.Method)] public sealed class ContextMenu : Attribute { public ContextMenu(string itemName) { } }
    [AttributeUsage(AttributeTargets.Class)] public sealed class ExecuteInEditMode : Attribute { }
    [AttributeUsage(AttributeTargets.Class)] public sealed class AddComponentMenu : Attribute { public AddComponentMenu(string menuName) { } }
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = true)]
    public sealed class RequireComponent : Attribute
    {
        internal Type m_Type0, m_Type1;
        public RequireComponent(Type requiredComponent) { m_Type0 = requiredComponent; }
        public RequireComponent(Type requiredComponent, Type requiredComponent2) { m_Type0 = requiredComponent; m_Type1 = requiredComponent2; }
    }
}
