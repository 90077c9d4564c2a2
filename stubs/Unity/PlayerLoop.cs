// Stand-in for the Unity engine's player: reads a player's commands, one a line, and runs frames.
// The host registers its scenes with SceneManager.Register and starts the loop at the first scene.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using TMPro;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace UnityEngine
{
    public static class PlayerLoop
    {
        static readonly string[] Keys = { "w", "a", "s", "d", "space", "leftShift", "leftCtrl", "c", "escape", "1", "2", "i", "mouse0" };

        public static TextWriter Out = Console.Out;
        /// <summary>Exceptions printed from messages since the start.</summary>
        public static int Errors;
        public static bool Quit => Application.quitting;

        /// <summary>A new run of the program: the engine is reset, saved prefs are read, the scene is built.</summary>
        public static void Boot(string scene, TextWriter output)
        {
            Out = output;
            Errors = 0;
            Engine.Reset();
            Engine.Load(scene);
        }

        /// <summary>Runs commands until the end of input or until the game quits.</summary>
        public static void Run(TextReader input)
        {
            string line;
            while (!Quit && (line = input.ReadLine()) != null) Command(line);
        }

        public static void Frames(int count)
        {
            for (int i = 0; i < count && !Quit; i++) Engine.Frame();
        }

        static float Number(string s) => float.Parse(s, CultureInfo.InvariantCulture);

        public static void Command(string line)
        {
            var words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0 || words[0].StartsWith("#")) return;
            string arg = words.Length > 1 ? words[1] : null;
            try
            {
                switch (words[0])
                {
                    case "press": Input.down.Add(KeyOf(arg)); break;
                    case "release": Input.down.Remove(KeyOf(arg)); break;
                    case "tap":
                        string key = KeyOf(arg);
                        Input.down.Add(key); Frames(1);
                        Input.down.Remove(key); Frames(1);
                        break;
                    case "look": Input.look = new Vector2(Number(words[1]), Number(words[2])); break;
                    case "wait": Frames((int)Math.Round(Number(arg) / 0.02f)); break;
                    case "click":
                        // This invokes onClick directly, with no raycast or pointer events, so in
                        // this stub a button covered by other UI is still clicked.
                        var button = Find(arg).GetComponent<Button>();
                        if (button == null || !button.enabled) throw new ArgumentException($"no active button on {arg}");
                        button.onClick.Invoke();
                        Frames(1);
                        break;
                    case "drag":
                        var target = Find(arg);
                        var data = new PointerEventData { position = new Vector2(Number(words[2]), Number(words[3])) };
                        // All three drag callbacks run at once, on the named object alone. Unity's
                        // EventSystem sends them on separate pointer events over frames, and only
                        // after the pointer has moved past the drag threshold.
                        foreach (var h in target.GetComponentsOf<IBeginDragHandler>()) Engine.Guard(() => h.OnBeginDrag(data));
                        Input.mousePosition = data.position;
                        foreach (var h in target.GetComponentsOf<IDragHandler>()) Engine.Guard(() => h.OnDrag(data));
                        foreach (var h in target.GetComponentsOf<IEndDragHandler>()) Engine.Guard(() => h.OnEndDrag(data));
                        break;
                    case "select":
                        var dropdown = Find(arg).GetComponent<TMP_Dropdown>() ?? throw new ArgumentException($"no dropdown on {arg}");
                        dropdown.value = int.Parse(words[2], CultureInfo.InvariantCulture);
                        break;
                    case "type":
                        var field = Find(arg).GetComponent<TMP_InputField>() ?? throw new ArgumentException($"no input field on {arg}");
                        field.Type(string.Join(" ", words.Skip(2)));
                        break;
                    case "scene": Engine.Load(arg); break;
                    case "show": Show(arg); break;
                    default: Out.WriteLine($"unknown command: {words[0]}"); break;
                }
            }
            catch (Exception e) when (e is ArgumentException || e is FormatException || e is IndexOutOfRangeException)
            {
                Out.WriteLine(e is ArgumentException ? e.Message : $"cannot read: {line}");
            }
        }

        static string KeyOf(string key) =>
            Keys.Contains(key) ? key : throw new ArgumentException($"unknown key: {key} (keys: {string.Join(" ", Keys)})");

        /// <summary>An active object by name or by a path of names below any ancestor; NAME#N takes the N-th.</summary>
        static GameObject Find(string spec)
        {
            if (spec == null) throw new ArgumentException("an object name is needed");
            int nth = 1, hash = spec.LastIndexOf('#');
            if (hash > 0 && int.TryParse(spec.Substring(hash + 1), out nth)) spec = spec.Substring(0, hash);
            var path = spec.Split('/');
            var matches = Engine.SceneOrder().Where(g => g.activeInHierarchy && Matches(g.transform, path, path.Length - 1)).ToList();
            if (nth < 1 || nth > matches.Count) throw new ArgumentException($"no active object named {spec}" + (nth > 1 ? $"#{nth}" : ""));
            return matches[nth - 1];
        }

        static bool Matches(Transform t, string[] path, int i) =>
            t != null && t.name == path[i] && (i == 0 || Matches(t.parent, path, i - 1));

        static void Show(string name)
        {
            Out.WriteLine(string.Format(CultureInfo.InvariantCulture, "time {0:F2} timeScale {1} cursor {2} {3}",
                Time.time, Time.timeScale, Cursor.lockState, Cursor.visible ? "visible" : "hidden"));
            if (name != null) { Print(Find(name), 0); return; }
            foreach (var root in Engine.SceneOrder().Where(g => g.transform.parent == null && g.activeSelf)) Print(root, 0);
        }

        static void Print(GameObject g, int depth)
        {
            var sb = new StringBuilder(new string(' ', depth * 2)).Append(g.name).Append(' ').Append(g.transform.position);
            foreach (var c in g.components)
                switch (c)
                {
                    case TMP_Text t: sb.Append(t.enabled ? $" text \"{t.text.Replace("\n", "\\n")}\"" : " text hidden"); break;
                    case Slider s: sb.Append($" slider {s.value}/{s.maxValue}"); break;
                    case TMP_Dropdown d: sb.Append($" dropdown {d.value}"); break;
                    case TMP_InputField f: sb.Append($" input \"{f.text}\""); break;
                    case Image i: sb.Append($" image {i.sprite?.name ?? "none"}"); break;
                    case Button _: sb.Append(" button"); break;
                    case Animator a when a.Describe().Length > 0: sb.Append(" animator ").Append(a.Describe()); break;
                    case Camera cam: sb.Append($" fov {cam.fieldOfView}"); break;
                }
            Out.WriteLine(sb);
            foreach (Transform child in g.transform.children.Where(c => c.gameObject.activeSelf)) Print(child.gameObject, depth + 1);
        }
    }
}
