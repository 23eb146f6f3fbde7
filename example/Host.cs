// The example host: it does the Unity player's part for one stage at a time. It builds the stage's
// scene (each inspector field gets a blank object named after it, the inspector events are wired),
// runs Awake and Start, then takes typed taps from its input and shows what changed after each.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;

public static class Host
{
    private const float frame = 1f / 30;
    private const BindingFlags fields = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

    /// <summary>
    /// Each stage's scene: first the manager's fields, then one line a lock ("Type:okevent's method").
    /// "name=N" gives a list N entries, "-name" starts hidden, "name+Type" adds that component to the
    /// object, "name:Method" wires the end of its tween or animation to the manager's method.
    /// </summary>
    private static readonly Dictionary<string, string[]> scenes = new Dictionary<string, string[]>
    {
        ["St01"] = new[] { "" },
        ["St02"] = new[] { "beddirt:DirtTweenFinished doorbtn:DoorBtnAnimaEnd lightpattern:LightAnimaEnd",
            "BoxInputSt02:BoxInputAfter btns=3 btncols=3 sprite=10", "DoorInputSt02:DoorInputAfter btns=5 btncols=5" },
        ["St03"] = new[] { "-bookopen", "InputSt03:InputAfter btncols=4 highobj=4" },
        ["St04"] = new[] { "crankuse+TweenRotation keynom+TweenPosition:KeyTweenEnd", "InputSt04:InputAfter btns=3 btncols=3" },
        ["St05"] = new[] { "garbagebox1+TweenAlpha garbagebox2+TweenAlpha gardensand=3 -gardensand -sandboxopen",
            "SofaInputSt05:SofaInputAfter btns=7 btncols=7 sprite=8", "DoorInputSt05:DoorInputAfter btns=4 btncols=4 sprite=4" },
        ["St06"] = new[] { "arts=5 arts:ArtAnimaEnd fallart:ArtTweenEnd", "InputSt06:InputAfter btns=7 btncols=7" },
        ["St07"] = new[] { "doordirt+TweenAlpha:DirtTweenEnd -itemerase -phoneopen",
            "ShelfInputSt07:ShelfInputAfter btns=3 btncols=3 sprite=8", "DoorInputSt07:DoorInputAfter btns=7 btncols=7 sprite=10" },
        ["St08"] = new[] { "artssprite=4 artssprite+Collider arts=4 sprite=4 -dooreye -homeworkok -usecuisine -rangedoor -itemglove -itempencase",
            "InputSt08:RangeInputAfter inputmoji=5 btns=10 btncols=10 sprite=10" },
        ["St09"] = new[] { "", "InputSt09 btns=3 btns+Collider+SpriteController sprite=10" },
    };

    /// <summary>Where AppliDataTransmission sends its counts: --url, else ANALYTICS_URL, else nothing.</summary>
    public static string Url = Environment.GetEnvironmentVariable("ANALYTICS_URL") ?? "";

    /// <summary>The stage's manager in the open scene.</summary>
    public static GameManager Manager { get; private set; }

    public static int Main(string[] args)
    {
        int url = Array.IndexOf(args, "--url");
        if (url >= 0) Url = args[url + 1];
        if (args.Length == 0 || !scenes.ContainsKey(args[0]))
        {
            Console.WriteLine("usage: example St01..St09 [--url URL] < taps");
            return 2;
        }
        Build(args[0]);
        Play(Console.In);
        return 0;
    }

    /// <summary>Plays the open scene on from the input's lines; returns the scene it ends in.</summary>
    public static string Play(TextReader input)
    {
        for (string line; SceneManager.GetActiveScene().name != "Ending" && (line = input.ReadLine()) != null;)
        {
            string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0) continue;
            Console.WriteLine("> " + line);
            Show(() =>
            {
                if (words[0] == "wait") Wait(float.Parse(words[1], CultureInfo.InvariantCulture));
                else Tap(words);
            });
        }
        return SceneManager.GetActiveScene().name;
    }

    /// <summary>Opens the scene, sets its fields as the inspector would, and runs Awake and Start.</summary>
    public static void Build(string scene)
    {
        Console.WriteLine("scene: " + scene);
        Engine.Open(scene);
        if (scene == "Ending") return;
        new GameObject("AppliDataTransmission").AddComponent<AppliDataTransmission>().URL = Url;
        string[] spec = scenes[scene];
        Manager = (GameManager)new GameObject("Manager").AddComponent(Find("Manager" + scene.Substring(2)));
        Fill(Manager, new Spec(spec[0] + " rooms=8"));
        foreach (string line in spec.Skip(1))
        {
            string[] head = line.Split(' ')[0].Split(':');
            Component input = new GameObject(head[0]).AddComponent(Find(head[0]));
            input.GetType().GetField("mana")?.SetValue(input, Manager);
            Fill(input, new Spec(line));
            if (head.Length > 1) Wire((UnityEvent)input.GetType().GetField("okevent", fields).GetValue(input), head[1]);
        }
        Show(() =>
        {
            Engine.Boot();
            Wait(0.1f);
        });
    }

    /// <summary>Runs frames for that many seconds of engine time, loading a scene the game asks for.</summary>
    public static void Wait(float seconds)
    {
        for (float t = 0; t < seconds && SceneManager.GetActiveScene().name != "Ending"; t += frame)
        {
            Engine.Frame(frame);
            if (SceneManager.requested != null) Build(SceneManager.requested);
        }
    }

    /// <summary>A tap: "Method args" on the manager, or "Type Method args" on that component, then one frame.</summary>
    private static void Tap(string[] words)
    {
        Type type = Find(words[0]);
        object target = type == null ? Manager : UnityEngine.Object.FindObjectOfType(type);
        int at = type == null ? 0 : 1;
        MethodInfo method = target?.GetType().GetMethods().FirstOrDefault(m => m.Name == words.ElementAtOrDefault(at));
        if (method == null)
        {
            Console.WriteLine("unknown: " + string.Join(" ", words));
            return;
        }
        string[] args = words.Skip(at + 1).ToArray();
        method.Invoke(target, method.GetParameters().Select((p, i) => i >= args.Length ? p.DefaultValue
            : p.ParameterType.IsEnum ? Enum.Parse(p.ParameterType, args[i])
            : Convert.ChangeType(args[i], p.ParameterType, CultureInfo.InvariantCulture)).ToArray());
        Wait(frame);
    }

    /// <summary>Does the work, then prints what a player would notice changed.</summary>
    private static void Show(Action work)
    {
        string[] before = State();
        Collider[] colliders = UnityEngine.Object.FindObjectsOfType<Collider>();
        bool[] enabled = Array.ConvertAll(colliders, c => c.enabled);
        work();
        string[] after = State();
        string[] labels = { "scene", "text", "up", "items" };
        if (after[0] == before[0])
        {
            for (int i = 1; i < labels.Length; i++)
            {
                if (after[i] != before[i]) Console.WriteLine(labels[i] + ": " + after[i]);
            }
            foreach (bool on in new[] { false, true })
            {
                string[] turned = colliders.Where((c, i) => enabled[i] != on && c.enabled == on).Select(c => c.name).ToArray();
                if (turned.Length > 0) Console.WriteLine((on ? "on: " : "off: ") + string.Join(" ", turned));
            }
        }
        if (AudioController.started.Count > 0) Console.WriteLine("sound: " + string.Join(" ", AudioController.started));
        AudioController.started.Clear();
    }

    private static string[] State()
    {
        string scene = SceneManager.GetActiveScene().name;
        if (scene == "Ending") return new[] { scene, "", "", "" };
        bool shown = (bool)Get("ui.textwindow.activeSelf");
        return new[] { scene, shown ? (string)Get("ui.text.text") : "(closed)", (string)Get("up_screen.now_up") is var up && up != "" ? up : "(room)",
            string.Join(" ", (List<string>)Get("item.item_state")) is var items && items != "" ? items : "(none)" };
    }

    /// <summary>Reads a field or property path from the manager, whatever its visibility.</summary>
    public static object Get(string path)
    {
        object value = Manager;
        foreach (string name in path.Split('.'))
        {
            Type type = value.GetType();
            MemberInfo member = null;
            for (; member == null; type = type.BaseType) member = (MemberInfo)type.GetField(name, fields) ?? type.GetProperty(name);
            value = member is FieldInfo f ? f.GetValue(value) : ((PropertyInfo)member).GetValue(value);
        }
        return value;
    }

    /// <summary>Gives each inspector field that is still empty (or an empty list) a blank object named after the field.</summary>
    private static void Fill(object target, Spec spec)
    {
        for (Type type = target.GetType(); type != typeof(MonoBehaviour) && type != typeof(object); type = type.BaseType)
        {
            foreach (FieldInfo field in type.GetFields(fields))
            {
                if ((field.IsPublic || field.IsDefined(typeof(SerializeField))) && field.FieldType != typeof(string) && field.GetValue(target) is null or IList { Count: 0 })
                {
                    field.SetValue(target, Make(field.FieldType, field.Name, spec));
                }
            }
        }
    }

    private static object Make(Type type, string name, Spec spec)
    {
        if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
        {
            var list = (IList)Activator.CreateInstance(type);
            for (int i = 0; i < spec.Size(name); i++) list.Add(Make(type.GetGenericArguments()[0], name, spec));
            return list;
        }
        if (type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type))
        {
            var obj = new GameObject(name);
            obj.SetActive(!spec.hidden.Contains(name));
            Component component = type == typeof(GameObject) ? null : type == typeof(Transform) ? obj.transform : obj.AddComponent(type);
            if (component != null) Fill(component, spec);
            foreach (string carried in spec.Carried(name)) Fill(obj.AddComponent(Find(carried)), spec);
            if (spec.ends.TryGetValue(name, out string method))
            {
                if (obj.GetComponent<Tween>() is Tween tween) Wire(tween.onFinished, method);
                if (obj.GetComponent<Animator>() is Animator animator) Wire(animator.animationEnd, method);
            }
            return (object)component ?? obj;
        }
        if (typeof(UnityEngine.Object).IsAssignableFrom(type) || type.IsDefined(typeof(SerializableAttribute), false))
        {
            object value = Activator.CreateInstance(type);
            Fill(value, spec);
            return value;
        }
        return type == typeof(UnityEvent) ? new UnityEvent() : null;
    }

    private static void Wire(UnityEvent unityEvent, string method) =>
        unityEvent.AddListener((UnityAction)Delegate.CreateDelegate(typeof(UnityAction), Manager, method));

    /// <summary>A type of the game or of the engine stand-ins, by its name.</summary>
    private static Type Find(string name) =>
        typeof(GameManager).Assembly.GetType(name) ?? typeof(Tween).Assembly.GetType(name) ?? typeof(Tween).Assembly.GetType("UnityEngine." + name);

    private sealed class Spec
    {
        private readonly Dictionary<string, int> sizes = new Dictionary<string, int>();
        private readonly Dictionary<string, string[]> carried = new Dictionary<string, string[]>();
        public readonly HashSet<string> hidden = new HashSet<string>();
        public readonly Dictionary<string, string> ends = new Dictionary<string, string>();

        public Spec(string line)
        {
            foreach (string word in line.Split(' ', StringSplitOptions.RemoveEmptyEntries))
            {
                string[] sized = word.Split('=');
                if (sized.Length == 2) sizes[sized[0]] = int.Parse(sized[1]);
                else if (word.StartsWith("-")) hidden.Add(word.Substring(1));
                else
                {
                    string[] ended = word.Split(':');
                    string[] parts = ended[0].Split('+');
                    if (ended.Length > 1) ends[parts[0]] = ended[1];
                    if (parts.Length > 1) carried[parts[0]] = parts.Skip(1).ToArray();
                }
            }
        }

        public int Size(string name) => sizes.TryGetValue(name, out int size) ? size : 0;

        public string[] Carried(string name) => carried.TryGetValue(name, out string[] types) ? types : new string[0];
    }
}
