// Stand-in for the game engine's player: it builds the scenes that the start registers, runs the
// frames, and reads typed commands in place of the screen, the mouse and the physics engine.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace UnityEngine
{
    public static class Host
    {
        private static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();

        public static TextWriter Out = Console.Out;

        public static void Print(string line) { Out.WriteLine(line); }

        public static void RegisterScene(string name, Action build) { scenes[name] = build; }

        internal static void Build(string name)
        {
            if (scenes.TryGetValue(name, out Action build)) build();
            else Debug.LogError("Scene '" + name + "' couldn't be loaded.");
        }

        public static void LoadScene(string name)
        {
            SceneManager.LoadScene(name);
            Engine.EndOfFrame();
        }

        public static void Step(int frames = 1)
        {
            for (int i = 0; i < frames && !Application.quit; i++) Engine.Frame();
        }

        public static void Wait(float seconds) { Step((int)Math.Round(seconds / Engine.Step)); }

        // Forgets every object, the scenes, the time and what PlayerPrefs read, as a new run would.
        public static void Reset()
        {
            Engine.Clear();
            scenes.Clear();
            SceneManager.Reset();
            PlayerPrefs.Reload();
            Engine.time = 0;
            Engine.frame = 0;
            Input.Clear();
            Application.quit = false;
            Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
        }

        public static void Run(TextReader input)
        {
            string line;
            while (!Application.quit && (line = input.ReadLine()) != null) Execute(line);
            Quit();
        }

        public static void Quit()
        {
            if (Application.quit) return;
            foreach (GameObject go in Engine.All().Where(g => g.activeInHierarchy))
            {
                foreach (MonoBehaviour b in go.components.OfType<MonoBehaviour>()) Engine.Call(b, "OnApplicationQuit");
            }
            Application.quit = true;
        }

        // The last active object of that name in the tree (the topmost on screen) that has a T.
        public static GameObject Find<T>(string name)
        {
            return Engine.All().LastOrDefault(g => g.name == name && g.activeInHierarchy && g.GetComponent<T>() != null);
        }

        public static void Execute(string line)
        {
            try
            {
                Command(line);
            }
            catch (Exception e)
            {
                Engine.Report(e);
            }
        }

        private static void Command(string line)
        {
            List<string> words = Split(line);
            if (words.Count == 0 || Application.quit) return;
            string command = words[0];
            string value = words.Count > 2 ? string.Join(" ", words.Skip(2)) : null;
            switch (command)
            {
                case "send" when words.Count >= 3:
                    Send(words[1], words[2], words.Count > 3 ? string.Join(" ", words.Skip(3)) : null);
                    break;
                case "type" when words.Count >= 2:
                    Type(words[1], value ?? "");
                    break;
                case "touch" when words.Count == 3:
                case "leave" when words.Count == 3:
                    Trigger(words[1], words[2], command == "touch" ? "OnTriggerEnter2D" : "OnTriggerExit2D");
                    break;
                case "click" when words.Count == 3 && float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out float x)
                                                   && float.TryParse(words[2], NumberStyles.Float, CultureInfo.InvariantCulture, out float y):
                    Input.mousePosition = new Vector3(x, y);
                    Input.mouseDown = true;
                    break;
                case "click" when words.Count == 2:
                    GameObject button = Find<Button>(words[1]);
                    if (button == null) Print("no active button " + words[1]);
                    else button.GetComponent<Button>().Press();
                    break;
                case "key" when words.Count == 2 && Enum.TryParse(words[1], true, out KeyCode key):
                    Input.key = key;
                    break;
                case "offline":
                    Application.internetReachability = NetworkReachability.NotReachable;
                    break;
                case "online":
                    Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
                    break;
                case "wait" when words.Count == 2 && float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out float seconds):
                    Wait(seconds);
                    return;
                case "quit":
                    Quit();
                    return;
                default:
                    Print("commands: send OBJECT METHOD [VALUE] | type OBJECT TEXT | touch A B | leave A B | click X Y | click BUTTON | key KEY | offline | online | wait SECONDS | quit");
                    return;
            }
            Step();
        }

        private static List<string> Split(string line)
        {
            List<string> words = new List<string>();
            StringBuilder word = null;
            bool quoted = false;
            foreach (char c in line)
            {
                if (c == '"') { quoted = !quoted; word = word ?? new StringBuilder(); }
                else if (char.IsWhiteSpace(c) && !quoted) { if (word != null) words.Add(word.ToString()); word = null; }
                else (word = word ?? new StringBuilder()).Append(c);
            }
            if (word != null) words.Add(word.ToString());
            return words;
        }

        private static void Send(string objectName, string method, string value)
        {
            GameObject go = Find<MonoBehaviour>(objectName);
            if (go == null)
            {
                Print("no active object " + objectName);
                return;
            }
            bool found = false;
            foreach (MonoBehaviour b in go.GetComponents<MonoBehaviour>())
            {
                bool hit = false;
                for (System.Type t = b.GetType(); t != typeof(MonoBehaviour) && !hit; t = t.BaseType)
                {
                    foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly).Where(m => m.Name == method))
                    {
                        if (!Arguments(m.GetParameters(), value, out object[] args)) continue;
                        found = hit = true;
                        try
                        {
                            if (m.Invoke(b, args) is IEnumerator routine) b.StartCoroutine(routine);
                        }
                        catch (TargetInvocationException e)
                        {
                            Engine.Report(e.InnerException ?? e);
                        }
                        break;
                    }
                }
            }
            // Unity's SendMessage logs this text as an error; here it is printed as a plain line.
            if (!found) Print("SendMessage " + method + " has no receiver!");
        }

        // Converts the typed value to the method's parameters: an enum by name, an int[] from
        // comma-separated numbers; the rest take their defaults.
        private static bool Arguments(ParameterInfo[] parameters, string value, out object[] args)
        {
            args = new object[parameters.Length];
            for (int i = 0; i < parameters.Length; i++)
            {
                ParameterInfo p = parameters[i];
                if (i == 0 && value != null)
                {
                    if (!Convert(value, p.ParameterType, out args[0])) return false;
                }
                else if (p.IsDefined(typeof(ParamArrayAttribute))) args[i] = Array.CreateInstance(p.ParameterType.GetElementType(), 0);
                else if (p.HasDefaultValue) args[i] = p.DefaultValue;
                else if (!p.ParameterType.IsValueType && value == null && i == 0) args[i] = null;
                else return false;
            }
            return value == null || parameters.Length > 0;
        }

        private static bool Convert(string value, System.Type type, out object result)
        {
            result = null;
            CultureInfo inv = CultureInfo.InvariantCulture;
            if (type == typeof(string)) result = value;
            else if (type == typeof(int) && int.TryParse(value, NumberStyles.Integer, inv, out int i)) result = i;
            else if (type == typeof(float) && float.TryParse(value, NumberStyles.Float, inv, out float f)) result = f;
            else if (type == typeof(bool) && bool.TryParse(value, out bool b)) result = b;
            else if (type.IsEnum && Enum.GetNames(type).Contains(value)) result = Enum.Parse(type, value);
            else if (type == typeof(int[]) && value.Split(',').All(s => int.TryParse(s, NumberStyles.Integer, inv, out _)))
                result = value.Split(',').Select(s => int.Parse(s, inv)).ToArray();
            return result != null;
        }

        private static void Type(string objectName, string text)
        {
            GameObject go = Find<Selectable>(objectName);
            InputField input = go?.GetComponent<InputField>();
            Dropdown dropdown = go?.GetComponent<Dropdown>();
            Slider slider = go?.GetComponent<Slider>();
            if (input != null) input.text = text;
            else if (dropdown != null && int.TryParse(text, out int option)) dropdown.value = option;
            else if (slider != null && float.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out float number)) slider.value = number;
            else Print("no active input field " + objectName);
        }

        private static void Trigger(string a, string b, string message)
        {
            GameObject first = Find<Collider2D>(a), second = Find<Collider2D>(b);
            Collider2D firstCollider = first?.GetComponent<Collider2D>(), secondCollider = second?.GetComponent<Collider2D>();
            if (firstCollider == null || secondCollider == null || !firstCollider.enabled || !secondCollider.enabled)
            {
                Print("no contact: both need an active, enabled 2D collider");
                return;
            }
            // Both objects get the message with no check for a Rigidbody2D or a trigger collider,
            // which Unity requires before it reports a trigger contact.
            foreach (MonoBehaviour m in first.GetComponents<MonoBehaviour>()) Engine.Call(m, message, secondCollider);
            foreach (MonoBehaviour m in second.GetComponents<MonoBehaviour>()) Engine.Call(m, message, firstCollider);
        }
    }
}
