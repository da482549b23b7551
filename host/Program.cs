// The start (host): plays Unity's part - registers the scene and prefab builders and the layer table,
// loads the first scene, then runs typed commands (tap, drag, key, click, wait, show, tree) one a line.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

namespace Host
{
    /// <summary>
    /// Drives EngineHost in fixed frames: every command feeds input, then runs a set number of
    /// frames, and output is flushed after each command.
    /// </summary>
    public static class Program
    {
        /// <summary>
        /// 50 frames per simulated second, so "wait 1" runs 50 frames.
        /// </summary>
        const float FrameSeconds = 0.02f;
        /// <summary>
        /// Used for every parse and every printed number, so "0.5" reads and prints the same on any
        /// machine locale.
        /// </summary>
        static readonly CultureInfo Inv = CultureInfo.InvariantCulture;

        public static int Main(string[] args)
        {
            string scene = "scene_menu";
            int seed = 1;
            for (int i = 0; i < args.Length; i++)
            {
                // Each flag takes the next argument; any other argument, or a flag with no value
                // after it, prints the usage and exits with 2. A seed that is not an integer
                // throws out of Main.
                if (args[i] == "--scene" && i + 1 < args.Length) scene = args[++i];
                else if (args[i] == "--seed" && i + 1 < args.Length) seed = int.Parse(args[++i], Inv);
                else { Console.Error.WriteLine("usage: Host [--scene NAME] [--seed N]"); return 2; }
            }

            // The builders and the layer table are in place before Start builds the first scene,
            // whose builders look up layers by name.
            RegisterBuilders();
            EngineHost.SetLayers(ProjectSettings.Layers);
            EngineHost.Start(scene, seed);
            // The first frame runs before any command, so the screen reads as a player first sees it.
            EngineHost.Step();
            Console.Out.Flush();

            string line;
            // QuitRequested is tested before each read, so a command that quits the game stops
            // further input; the end of input also ends the loop.
            while (!EngineHost.QuitRequested && (line = Console.ReadLine()) != null)
            {
                line = line.Trim();
                // Blank lines and lines starting with # are skipped.
                if (line.Length == 0 || line.StartsWith("#")) continue;
                // A failing command prints one error line and the loop carries on with the next.
                try { Run(line); }
                catch (Exception e) { Console.WriteLine("error: " + e.Message); }
                // Flushing after each command lets a process that drives the host read each answer
                // as it comes.
                Console.Out.Flush();
            }
            // The end of input closes the game, as a player closing the window would.
            Application.Quit();
            Console.Out.Flush();
            return 0;
        }

        /// <summary>Registers every [SceneBuilder] and [PrefabBuilder] static method of this assembly.</summary>
        public static void RegisterBuilders()
        {
            // Sorted by type full name, then method name, ordinally, so registration order and
            // which duplicate is reported first do not depend on reflection's order.
            var methods = typeof(Program).Assembly.GetTypes()
                .SelectMany(t => t.GetMethods(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
                .OrderBy(m => m.DeclaringType.FullName, StringComparer.Ordinal).ThenBy(m => m.Name, StringComparer.Ordinal);
            // The kind prefix lets a scene and a prefab share a name: "scene:X" and "prefab:X" are
            // different keys.
            var seen = new HashSet<string>();
            foreach (var m in methods)
            {
                var sa = m.GetCustomAttribute<SceneBuilderAttribute>();
                if (sa != null)
                {
                    if (!seen.Add("scene:" + sa.Name)) throw new Exception("two builders for scene " + sa.Name);
                    // CreateDelegate throws unless the method is static and fits Action; prefab
                    // builders must take exactly one GameObject.
                    EngineHost.RegisterScene(sa.Name, (Action)Delegate.CreateDelegate(typeof(Action), m));
                }
                var pa = m.GetCustomAttribute<PrefabBuilderAttribute>();
                if (pa != null)
                {
                    if (!seen.Add("prefab:" + pa.Name)) throw new Exception("two builders for prefab " + pa.Name);
                    EngineHost.RegisterPrefab(pa.Name, (Action<GameObject>)Delegate.CreateDelegate(typeof(Action<GameObject>), m));
                }
            }
        }

        static void Run(string line)
        {
            // A null separator splits on whitespace; rest keeps the text after the command word as
            // it was, so names with spaces survive, as in "tap Root GUI/BottomGUI/BtnEndTurn".
            string[] a = line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
            string rest = line.Substring(a[0].Length).Trim();
            switch (a[0])
            {
                case "tap":
                    // Two numbers are a screen point; anything else is taken as one object spec.
                    if (a.Length == 3 && IsNumber(a[1]) && IsNumber(a[2]))
                        Tap(new Vector3(Num(a[1]), Num(a[2]), 0));
                    else if (rest.Length > 0)
                        Tap(ScreenPointOf(FindObject(rest)));
                    else throw new Exception("usage: tap X Y | tap OBJECT");
                    break;
                case "drag":
                    if (a.Length != 5 && a.Length != 6) throw new Exception("usage: drag X1 Y1 X2 Y2 [HOLD_SECONDS]");
                    // Five words drag without a hold; a sixth is the hold time in seconds.
                    Drag(new Vector3(Num(a[1]), Num(a[2]), 0), new Vector3(Num(a[3]), Num(a[4]), 0), a.Length == 6 ? Num(a[5]) : 0);
                    break;
                case "key":
                    if (a.Length != 2) throw new Exception("usage: key NAME");
                    // TryParse is case-insensitive and also accepts numbers, so "key 9999" parses;
                    // IsDefined rejects numbers that name no key.
                    if (!Enum.TryParse(a[1], true, out KeyCode key) || !Enum.IsDefined(typeof(KeyCode), key))
                        throw new Exception("unknown key " + a[1]);
                    EngineHost.PressKey(key);
                    Steps(1);
                    break;
                case "click":
                    if (rest.Length == 0) throw new Exception("usage: click OBJECT");
                    Click(FindObject(rest), rest);
                    break;
                case "wait":
                    if (a.Length != 2) throw new Exception("usage: wait SECONDS");
                    float secs = Num(a[1]);
                    if (secs < 0) throw new Exception("wait: negative time");
                    // The small subtraction keeps float error from adding a frame: 0.1 s gives 5
                    // frames rather than 6, 0.03 s gives ceil(1.5) = 2, and 0 gives 0.
                    Steps((int)Math.Ceiling(secs / FrameSeconds - 1e-4));
                    break;
                case "show":
                    Show();
                    break;
                case "tree":
                    if (rest.Length == 0)
                        foreach (var root in EngineHost.AllSceneRoots()) Tree(root, 0);
                    else
                    {
                        var go = FindObject(rest);
                        // Tree prints nothing for an inactive object, so asking for one is an
                        // error instead of empty output.
                        if (!go.activeInHierarchy) throw new Exception(rest + " is not active");
                        Tree(go, 0);
                    }
                    break;
                default:
                    throw new Exception("unknown command " + a[0]);
            }
        }

        // ---- input

        /// <summary>Runs n frames; if the last one loaded a new scene, one more, so the new scene has had its
        /// first frame (Start, Update) before the next command reads the screen, as a player would see it.</summary>
        static void Steps(int n)
        {
            for (int i = 0; i < n && !EngineHost.QuitRequested; i++)
            {
                string scene = EngineHost.ActiveSceneName;
                EngineHost.Step();
                // The extra frame follows only the last frame and only on a scene change: in
                // Steps(3), a switch during frame 2 gets none, since frame 3 already ran in the
                // new scene.
                if (i == n - 1 && scene != EngineHost.ActiveSceneName && !EngineHost.QuitRequested) EngineHost.Step();
            }
        }

        static void Tap(Vector3 p)
        {
            EngineHost.SetMouse(p, true);
            // Pressed for 3 frames, then released for 1: 4 frames per tap.
            Steps(3);
            EngineHost.SetMouse(p, false);
            Steps(1);
        }

        // HOLD_SECONDS keeps the finger still on the first point before it moves (a long press that grabs).
        static void Drag(Vector3 from, Vector3 to, float hold)
        {
            EngineHost.SetMouse(from, true);
            // Pressed frames before moving: hold 0.5 gives 1 + 25 = 26, and hold 0 gives 1.
            Steps(1 + (int)Math.Ceiling(hold / FrameSeconds - 1e-4));
            const int moves = 10;
            // Ten evenly spaced moves, one frame each, still pressed; the tenth (t = 1) lands
            // exactly on the end point before the release.
            for (int i = 1; i <= moves; i++)
            {
                float t = (float)i / moves;
                EngineHost.SetMouse(new Vector3(from.x + (to.x - from.x) * t, from.y + (to.y - from.y) * t, 0), true);
                Steps(1);
            }
            EngineHost.SetMouse(to, false);
            Steps(1);
        }

        static Vector3 ScreenPointOf(GameObject go)
        {
            Camera cam = Camera.main;
            if (cam == null) throw new Exception("no main camera");
            // The object's pivot in screen coordinates, with depth dropped, so the tap lands where
            // the object's centre is drawn.
            Vector3 s = cam.WorldToScreenPoint(go.transform.position);
            return new Vector3(s.x, s.y, 0);
        }

        static void Click(GameObject go, string spec)
        {
            // The event system's click: only an enabled Button or Toggle on an active object.
            Selectable target = go.GetComponent<Button>();
            // A Button is tried first, so on an object with both, the Toggle is never clicked.
            if (target == null) target = go.GetComponent<Toggle>();
            if (target == null) throw new Exception(spec + " has no Button or Toggle");
            // EngineClick reports false when the object is inactive or the control is disabled.
            if (!target.EngineClick()) throw new Exception(spec + " is not clickable (inactive or disabled)");
            Steps(1);
        }

        // ---- objects

        /// <summary>All scene objects (active or not) in hierarchy order: roots in creation order, children in order.</summary>
        static List<GameObject> AllObjects()
        {
            var list = new List<GameObject>();
            // Inactive objects are included, so FindObject can still find objects that are hidden.
            foreach (var root in EngineHost.AllSceneRoots()) Collect(root.transform, list);
            return list;
        }

        static void Collect(Transform t, List<GameObject> list)
        {
            list.Add(t.gameObject);
            for (int i = 0; i < t.childCount; i++) Collect(t.GetChild(i), list);
        }

        /// <summary>An object named by its path (A/B/C) or a unique name; active objects are preferred to inactive ones.</summary>
        public static GameObject FindObject(string spec)
        {
            // NAME#N picks the Nth (from 1) active one of several objects with the same name or path.
            int hash = spec.LastIndexOf('#');
            // hash > 0 leaves a spec that starts with # whole, and a non-integer suffix ("A#b")
            // falls through to a plain name; "Answer1#2" asks for the second active "Answer1".
            if (hash > 0 && int.TryParse(spec.Substring(hash + 1), NumberStyles.Integer, Inv, out int nth))
            {
                string baseSpec = spec.Substring(0, hash);
                // The #N form counts only active objects, matched by path when the base contains a
                // slash, by name otherwise.
                var same = AllObjects().Where(g => g.activeInHierarchy && (baseSpec.Contains("/") ? EngineHost.PathOf(g) == baseSpec : g.name == baseSpec)).ToList();
                if (nth < 1 || nth > same.Count) throw new Exception("no object " + spec);
                return same[nth - 1];
            }
            bool byPath = spec.Contains("/");
            var all = AllObjects().Where(g => byPath ? EngineHost.PathOf(g) == spec : g.name == spec).ToList();
            var active = all.Where(g => g.activeInHierarchy).ToList();
            // Inactive matches count only when no active one exists: one active and two inactive
            // "Panel" objects give the active one, while two active ones are ambiguous.
            var pick = active.Count > 0 ? active : all;
            if (pick.Count == 0) throw new Exception("no object " + spec);
            if (pick.Count > 1) throw new Exception("ambiguous object " + spec + " (" + pick.Count + " objects)");
            return pick[0];
        }

        // ---- screen

        static void Show()
        {
            Console.WriteLine("scene: " + EngineHost.ActiveSceneName);
            foreach (var go in AllObjects())
            {
                // Only texts on active objects with the Text enabled are printed; a null text
                // prints as empty.
                if (!go.activeInHierarchy) continue;
                foreach (var text in go.GetComponents<Text>())
                {
                    if (!text.enabled) continue;
                    // Newlines become a literal \n so each text stays on one output line.
                    string s = (text.text ?? "").Replace("\r", "").Replace("\n", "\\n");
                    Console.WriteLine(EngineHost.PathOf(go) + ": " + s);
                }
            }
        }

        static void Tree(GameObject go, int depth)
        {
            // An inactive object hides its whole subtree, even children that are themselves
            // active.
            if (!go.activeInHierarchy) return;
            Vector3 p = go.transform.position;
            Console.WriteLine(new string(' ', 2 * depth) + go.name + " [tag=" + go.tag + ", layer=" + LayerName(go.layer) + "] ("
                + F(p.x) + ", " + F(p.y) + ", " + F(p.z) + ")" + SpriteOf(go));
            for (int i = 0; i < go.transform.childCount; i++) Tree(go.transform.GetChild(i).gameObject, depth + 1);
        }

        // What the player sees of an object: the sprite it draws, if it draws one.
        static string SpriteOf(GameObject go)
        {
            var sr = go.GetComponent<SpriteRenderer>();
            // The sprite is shown only when the renderer is enabled and has a sprite.
            return sr != null && sr.enabled && sr.sprite != null ? " sprite=" + sr.sprite.name : "";
        }

        static string LayerName(int layer)
        {
            var names = ProjectSettings.Layers;
            // Unnamed slots such as 3, 6 and 7, and any index outside the table, print as the
            // number.
            return layer >= 0 && layer < names.Length && names[layer].Length > 0 ? names[layer] : layer.ToString(Inv);
        }

        static string F(float v)
        {
            // Rounds to 3 places and folds -0 into 0: -0.0004 prints "0" rather than "-0", and
            // 1.23456 prints "1.235".
            double r = Math.Round(v, 3);
            return (r == 0 ? 0 : r).ToString("0.###", Inv);
        }

        /// <summary>
        /// Used only to choose between tap's point form and object form.
        /// </summary>
        static bool IsNumber(string s) => float.TryParse(s, NumberStyles.Float, Inv, out _);

        static float Num(string s)
        {
            // A bad number throws, which Main's loop reports as one error line.
            if (!float.TryParse(s, NumberStyles.Float, Inv, out float v)) throw new Exception("not a number: " + s);
            return v;
        }
    }
}
