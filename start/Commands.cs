/*
 * The typed commands of the start program, and what it prints of the game: what a player would see.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;

namespace GameStart
{
    using TimeManagerEngine;

    static class TextPlace
    {
        /// <summary>The map button a text belongs to; the map's lines tell of those buttons.</summary>
        public static MapLevelButton GetComponentInParentButton(this Component c)
        {
            // Only the direct parent is looked at, not further ancestors, and a text at the root
            // gives null; Show uses this to leave out texts that sit on map buttons, since ShowMap
            // reports those buttons itself.
            var parent = c.transform.parent;
            return parent != null ? parent.GetComponent<MapLevelButton>() : null;
        }
    }

    public class Commands
    {
        /// <summary>
        /// Everything the commands print goes to this writer: results, usage lines, errors and the
        /// scene name that ends each command.
        /// </summary>
        readonly TextWriter output;

        public Commands(TextWriter output) { this.output = output; }

        /// <summary>Runs one command line; false when the player quits.</summary>
        public bool Execute(string line)
        {
            // Words are split on spaces only, with empty entries dropped, so " click  Pause "
            // gives the two words "click" and "Pause"; tabs do not separate words.
            var words = line.Trim().Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            // A blank line keeps the program running and prints nothing, not even the scene name.
            if (words.Length == 0) return true;
            try
            {
                // Command names match case-sensitively, so "Show" falls to the unknown-command
                // message.
                switch (words[0])
                {
                    case "quit": return false;
                    case "show": Show(); return true;
                    case "wait":
                        float seconds;
                        // The seconds parse with the invariant culture, so "0.5" is read the same
                        // on any locale; a missing or bad number prints usage and returns at once,
                        // skipping the quit check and the scene line.
                        if (words.Length < 2 || !float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out seconds)) { output.WriteLine("usage: wait <seconds>"); return true; }
                        // The cases that break rather than return go on to the quit check and the
                        // scene line below.
                        Engine.Run(seconds);
                        break;
                    case "load":
                        // The name must be an exact member of Engine.Scenes; otherwise every known
                        // scene is listed.
                        if (words.Length < 2 || !Engine.Scenes.Contains(words[1])) { output.WriteLine("unknown scene; scenes: " + string.Join(", ", Engine.Scenes)); return true; }
                        Engine.LoadScene(words[1]);
                        // The engine is stepped once right after the load, before the quit check
                        // and the scene name are printed.
                        Engine.Step();
                        break;
                    case "click": Click(words); break;
                    case "call": Call(words); break;
                    default: output.WriteLine("unknown command '" + words[0] + "'; commands: show, click, call, wait, load, quit"); return true;
                }
            }
            catch (Exception e)
            {
                // Reflection wraps an exception thrown inside a method run by Call in a
                // TargetInvocationException, so the inner message is printed for those; any other
                // error prints its own message, and the program keeps running either way.
                output.WriteLine("error: " + (e is TargetInvocationException ? e.InnerException : e).Message);
            }
            // Checked after every command that reaches here, failed ones included, so a quit
            // requested by the game ends the loop with false.
            if (Engine.QuitRequested) { output.WriteLine("The game quits."); return false; }
            output.WriteLine("[" + Engine.SceneName + "]");
            return true;
        }

        /// <summary>
        /// The live object of that name, active ones first; "name#2" is the second of several of that name,
        /// counted as show counts them.
        /// </summary>
        public static GameObject Find(string name)
        {
            // The name splits at its last '#', and only when that is not the first character and
            // the rest parses as an integer: "Star#2" asks Named for its second "Star", while "#2"
            // or "Star#x" are looked up as whole names.
            int hash = name.LastIndexOf('#'), number;
            // ElementAtOrDefault gives null for a number past the count, and "#0" or a negative
            // number give null too, since number - 1 is then below zero.
            if (hash > 0 && int.TryParse(name.Substring(hash + 1), out number))
                return Named(name.Substring(0, hash)).ElementAtOrDefault(number - 1);
            // Without a number three passes run in order: exact name among active objects, exact
            // name among all, then a case-insensitive name among active objects only, so an
            // inactive object is never found by a name that differs in case.
            var all = Engine.AllObjects();
            return all.FirstOrDefault(o => o.name == name && o.activeInHierarchy) ?? all.FirstOrDefault(o => o.name == name)
                ?? all.FirstOrDefault(o => string.Equals(o.name, name, StringComparison.OrdinalIgnoreCase) && o.activeInHierarchy);
        }

        static IEnumerable<GameObject> Named(string name)
        {
            // Active objects come first and inactive ones after, each in AllObjects order; this is
            // the order that "#n" counts in, both in Find and in NameOf.
            var all = Engine.AllObjects().Where(o => o.name == name).ToList();
            return all.Where(o => o.activeInHierarchy).Concat(all.Where(o => !o.activeInHierarchy));
        }

        /// <summary>The name that finds this object: with #n when several objects share its name.</summary>
        static string NameOf(GameObject go)
        {
            // Example: AllObjects holds Star A (active), Star B (inactive) and Star C (active);
            // Named gives A, C, B, so B prints as "Star#3" and Find("Star#3") returns B again.
            var named = Named(go.name).ToList();
            return named.Count > 1 ? go.name + "#" + (named.IndexOf(go) + 1) : go.name;
        }

        /// <summary>
        /// Why the engine would not deliver a click to the object now, or null: it must be active, its collider
        /// on, its tk2dUIItem or Button enabled and interactable, and not behind an open window.
        /// </summary>
        static string Refusal(GameObject go)
        {
            // The checks run in this order and the first that fails is the reason reported.
            var item = go.GetComponent<tk2dUIItem>();
            var button = go.GetComponent<UnityEngine.UI.Button>();
            // An object with none of the three click receivers is refused as not clickable before
            // anything else, even when it is also hidden.
            if (item == null && button == null && go.GetComponent<UnityEngine.EventSystems.IPointerClickHandler>() == null) return "is not clickable";
            if (!go.activeInHierarchy) return "is hidden";
            var collider = go.GetComponent<Collider>();
            // A missing collider is no reason to refuse; only a collider that is present but
            // disabled is.
            if (collider != null && !collider.enabled) return "takes no clicks now";
            if ((item != null && !item.enabled) || (button != null && (!button.enabled || !button.interactable))) return "is off";
            // The last entry of OpenWindows is taken from the first window manager whose list is
            // not empty; managers with no open windows are skipped.
            var top = UnityEngine.Object.FindObjectsOfType<wqWindowManager>().Select(w => w.OpenWindows.LastOrDefault()).FirstOrDefault(w => w != null);
            // IsChildOf is also true for the window's own transform, so the window itself and
            // everything beneath it pass, and every other object is refused.
            if (top != null && !go.transform.IsChildOf(top.transform)) return "is behind " + top.name;
            return null;
        }

        void Click(string[] words)
        {
            if (words.Length < 2) { output.WriteLine("usage: click <object>"); return; }
            var go = Find(words[1]);
            if (go == null) { output.WriteLine("no object '" + words[1] + "'"); return; }
            var refusal = Refusal(go);
            // The reason is printed with the object name as typed, "#n" included.
            if (refusal != null) { output.WriteLine(words[1] + " can't be clicked now: it " + refusal); return; }
            var item = go.GetComponent<tk2dUIItem>();
            // Each receiver present on the object is invoked in turn: tk2dUIItem, then Button,
            // then the pointer click handler.
            if (item != null) item.SimulateClick();
            var button = go.GetComponent<UnityEngine.UI.Button>();
            if (button != null) button.onClick.Invoke();
            var pointer = go.GetComponent<UnityEngine.EventSystems.IPointerClickHandler>();
            if (pointer != null) pointer.OnPointerClick(new UnityEngine.EventSystems.PointerEventData());
            // One engine step follows the click, as after load and call.
            Engine.Step();
        }

        void Call(string[] words)
        {
            // The object and method names are required; words from the fourth on are the
            // arguments.
            if (words.Length < 3) { output.WriteLine("usage: call <object> <method> [args]"); return; }
            var go = Find(words[1]);
            if (go == null) { output.WriteLine("no object '" + words[1] + "'"); return; }
            var args = words.Skip(3).ToArray();
            // Components are tried in GetComponents order; the first whose type has a method with
            // that name and parameter count is the one called, and later components are not tried.
            foreach (var mb in go.GetComponents<MonoBehaviour>())
            {
                // Public and non-public instance methods are searched; among overloads with the
                // same parameter count the first that reflection returns is used, and its
                // parameter types decide how the words convert.
                var method = mb.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                    .FirstOrDefault(m => m.Name == words[2] && m.GetParameters().Length == args.Length);
                if (method == null) continue;
                // Each word converts to its parameter's type through Convert; a word that fails to
                // convert throws before the method runs, and Execute prints the error.
                var values = method.GetParameters().Select((p, i) => Convert(args[i], p.ParameterType)).ToArray();
                // Invoking an iterator method only builds the enumerator, so its body runs only
                // once it is started as a coroutine on the same component.
                var routine = method.Invoke(mb, values) as System.Collections.IEnumerator;
                if (routine != null) mb.StartCoroutine(routine);
                Engine.Step();
                return;
            }
            // Reached when no component has a match, which includes an object with no
            // MonoBehaviour at all.
            output.WriteLine("no method '" + words[2] + "' with " + args.Length + " argument(s) on " + words[1]);
        }

        static object Convert(string arg, Type type)
        {
            // String, int, float, bool, enum, component and GameObject parameters are handled; any
            // other type throws ArgumentException, which Execute reports.
            if (type == typeof(string)) return arg;
            if (type == typeof(int)) return int.Parse(arg, CultureInfo.InvariantCulture);
            if (type == typeof(float)) return float.Parse(arg, CultureInfo.InvariantCulture);
            if (type == typeof(bool)) return bool.Parse(arg);
            // Enum names match ignoring case.
            if (type.IsEnum) return Enum.Parse(type, arg, true);
            if (typeof(Component).IsAssignableFrom(type))
            {
                // A component argument is an object name resolved through Find, so "name#n" works
                // here too; the component is then taken from that object by the parameter's type.
                var go = Find(arg);
                var c = go != null ? go.GetComponent(type) : null;
                if (c == null) throw new ArgumentException("no " + type.Name + " on '" + arg + "'");
                return c;
            }
            if (type == typeof(GameObject)) return Find(arg) ?? throw new ArgumentException("no object '" + arg + "'");
            throw new ArgumentException("can't pass '" + arg + "' as " + type.Name);
        }

        public void Show()
        {
            output.WriteLine("Scene: " + Engine.SceneName);
            // Every open window of every manager is listed here, while Refusal looks only at the
            // last open one.
            var windows = UnityEngine.Object.FindObjectsOfType<wqWindowManager>().SelectMany(w => w.OpenWindows).Select(w => w.name).ToList();
            output.WriteLine("Windows: " + (windows.Count == 0 ? "none" : string.Join(", ", windows)));
            var audio = AudioManager.I;
            // Only the first AudioSource on the AudioManager counts as music, and only while it
            // plays; the volume prints with two decimals, so 0.5 shows as 0.50.
            var music = audio != null ? audio.GetComponents<AudioSource>().FirstOrDefault() : null;
            if (music != null && music.isPlaying) output.WriteLine("Music: " + music.clip.name + " at volume " + music.volume.ToString("0.00", CultureInfo.InvariantCulture));
            // A text is listed when it has text, its MeshRenderer is enabled and its parent is no
            // map button; line breaks print as " / ", so "Level\n3" shows as "Level / 3".
            foreach (var text in UnityEngine.Object.FindObjectsOfType<tk2dTextMesh>())
                if (!string.IsNullOrEmpty(text.text) && text.GetComponent<MeshRenderer>().enabled && text.GetComponentInParentButton() == null) output.WriteLine("  " + text.name + ": " + text.text.Replace("\n", " / "));
            // An empty input shows its emptyDisplayText in parentheses.
            foreach (var input in UnityEngine.Object.FindObjectsOfType<tk2dUITextInput>())
                output.WriteLine("  " + input.name + ": " + (input.Text == "" ? "(" + input.emptyDisplayText + ")" : input.Text));
            foreach (var trophy in UnityEngine.Object.FindObjectsOfType<AchievementElement>())
            {
                // A trophy inside a GameAchievementPanel is listed only while that panel's
                // IsAnimate is true; trophies under any other parent, such as the finish window's,
                // are listed whenever they have a sprite.
                var popup = trophy.transform.parent != null ? trophy.transform.parent.GetComponent<GameAchievementPanel>() : null;
                if (trophy.trophieSprite.CurrentSprite != null && (popup == null || popup.IsAnimate))
                    output.WriteLine("  " + trophy.name + ": trophy " + trophy.trophieSprite.CurrentSprite.name);
            }
            foreach (var text in UnityEngine.Object.FindObjectsOfType<UnityEngine.UI.Text>())
                if (text.enabled && !string.IsNullOrEmpty(text.text)) output.WriteLine("  " + text.name + ": " + text.text.Replace("\n", " / "));
            // Level details are printed only in Game_temp; map details whenever a MetaMapManager
            // instance exists, in any scene.
            if (Engine.SceneName == "Game_temp") ShowLevel();
            if (MetaMapManager.I != null) ShowMap();
            // In Game_temp the map objects are kept out of the clickable list, since ShowLevel
            // lists them under Map objects; in other scenes nothing is excluded this way.
            var map = Engine.SceneName == "Game_temp" ? ObjectsManager.I.objectsList.OfType<BaseMapObject>().Where(o => o != null).Select(o => o.gameObject).ToList() : new List<GameObject>();
            // Map buttons are left out as well, since ShowMap reports them; every other object
            // that Refusal accepts is listed under the name Find resolves, with "#n" where names
            // are shared.
            var clickable = Engine.AllObjects().Where(o => !map.Contains(o) && o.GetComponent<MapLevelButton>() == null && Refusal(o) == null).Select(NameOf).ToList();
            output.WriteLine("Clickable: " + (clickable.Count == 0 ? "none" : string.Join(", ", clickable)));
        }

        /// <summary>The open map buttons, as their spot sprites and stars show them; locked ones are counted.</summary>
        void ShowMap()
        {
            var buttons = UnityEngine.Object.FindObjectsOfType<MapLevelButton>();
            // A button counts as open unless its sprite is named "1_not_active"; for example 10
            // buttons with 3 such sprites print 7 button lines and "locked levels: 3".
            var open = buttons.Where(b => b.buttonSprite.CurrentSprite.name != "1_not_active").ToList();
            // Among open buttons the sprite "3_selected" prints as selected and any other as open,
            // followed by the count of active stars.
            foreach (var b in open)
                output.WriteLine("  " + b.name + ": " + (b.buttonSprite.CurrentSprite.name == "3_selected" ? "selected" : "open")
                    + ", stars " + b.stars.Count(s => s.activeSelf));
            output.WriteLine("  locked levels: " + (buttons.Length - open.Count));
        }

        void ShowLevel()
        {
            // Player.I is read without a null check; ShowLevel is only called in Game_temp.
            var player = Player.I;
            var res = player.ResourcesHave;
            output.WriteLine("Resources: food " + res.food + ", wood " + res.wood + ", stone " + res.stone + ", gem " + res.gem
                + "; units: workers " + res.worker + ", firemen " + res.fireman + ", wizards " + res.wizard + ", humorists " + res.humorist);
            var tasks = TaskManager.I;
            // taskType, taskHaveAmount and taskAmount are read at the same index, with the task
            // name localized, so a task with 2 of 5 done prints as "2/5", and " (met)" is added
            // when IsTaskMet is true for that index.
            if (tasks != null)
                for (int i = 0; i < tasks.taskType.Length; i++)
                    output.WriteLine("Task " + LocalizationManager.GetLocalizedString(GameConsts.TaskToString(tasks.taskType[i])) + ": " + tasks.taskHaveAmount[i] + "/" + tasks.taskAmount[i] + (tasks.IsTaskMet(i) ? " (met)" : ""));
            // Game time counts as running whenever the timer's scale is above zero.
            output.WriteLine("Stars: " + player.currStarsAmount + "; game time " + (AppTimer.I.gameTimeScale > 0 ? "running" : "stopped"));
            // Each unit of each house is printed with the house it belongs to and its State.
            foreach (var house in ObjectsManager.I.Houses)
                foreach (var unit in house.workers)
                    output.WriteLine("Unit " + unit.name + " of " + house.name + ": " + unit.State);
            // Each queued action prints with its object's name; the line is left out when the
            // queue is empty.
            var queued = ActionsQueueManager.I.Queue.Select(a => a.action + " " + a.obj.name).ToList();
            if (queued.Count > 0) output.WriteLine("Queued: " + string.Join(", ", queued));
            // Null entries and objects with IsDeInited set are left out.
            output.WriteLine("Map objects: " + string.Join(", ", ObjectsManager.I.objectsList.OfType<BaseMapObject>().Where(o => o != null && !o.IsDeInited).Select(o => o.name)));
        }
    }
}
