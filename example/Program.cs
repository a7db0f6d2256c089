// The host: Unity's part and no more. It registers the build list with each scene's builder, loads
// scene 0 as the player does at launch, then takes one command a line from standard input.
using System;
using System.Collections;
using System.Globalization;
using System.Linq;
using System.Reflection;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

static class Program
{
    static void Main(string[] args)
    {
        CultureInfo.DefaultThreadCurrentCulture = CultureInfo.InvariantCulture;
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        int seed = args.Length == 2 && args[0] == "--seed" ? int.Parse(args[1]) : Environment.TickCount & 0xffff;
        Console.WriteLine($"seed {seed}");
        UnityEngine.Random.InitState(seed);

        Engine.AddScene("SampleScene", SampleScene.Build);
        Engine.AddScene("Kauppapeli", Kauppapeli.Build);
        Engine.AddScene("Labyrinttipeli", Labyrinttipeli.Build);
        Engine.AddScene("Kitchen", Kitchen.Build);
        Engine.AddScene("Kokoamispeli", Kokoamispeli.Build);
        Engine.AddScene("MuistipeliScene", MuistipeliScene.Build);
        Engine.AddScene("Workout", WorkoutScene.Build);
        Engine.AddScene("Instructions_Berry", Instructions_Berry.Build);
        Engine.AddScene("BerryPicking", BerryPicking.Build);
        Engine.Launch(0);
        Engine.Frame();

        string line;
        while (!Engine.QuitRequested && (line = Console.ReadLine()) != null)
            Run(line.Trim());
        if (!Engine.QuitRequested) Application.Quit();
    }

    static void Run(string line)
    {
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0 || words[0].StartsWith("#")) return;
        string rest = words.Length > 1 ? line.Substring(line.IndexOf(' ') + 1).Trim() : "";
        switch (words[0])
        {
            case "load":
                if (int.TryParse(rest, out int index)) SceneManager.LoadScene(index);
                else SceneManager.LoadScene(rest);
                Engine.Frame();
                break;
            case "click":
                Click(rest);
                Engine.Frame();
                break;
            case "type" when words.Length >= 2:
                if (Control<TMP_InputField>(words[1]) is TMP_InputField field) field.text = rest.Substring(words[1].Length).Trim();
                Engine.Frame();
                break;
            case "slide" when words.Length == 3:
                if (Control<Slider>(words[1]) is Slider slider) slider.value = Number(words[2]);
                Engine.Frame();
                break;
            case "mouse" when words.Length == 4 && (words[1] == "down" || words[1] == "up"):
                Input.SetMouse(words[1] == "down", new Vector2(Number(words[2]), Number(words[3])));
                Engine.Frame();
                break;
            case "touch" when words.Length == 4 && Enum.TryParse(words[1], true, out TouchPhase phase):
                Input.SetTouch(phase, new Vector2(Number(words[2]), Number(words[3])));
                Engine.Frame();
                break;
            case "wait" when words.Length == 2:
                for (int frames = (int)Math.Round(Number(words[1]) / Engine.Step); frames > 0 && !Engine.QuitRequested; frames--)
                    Engine.Frame();
                break;
            case "screen":
                Screen();
                break;
            case "show":
                Show(rest);
                break;
            case "objects":
                foreach (GameObject g in Engine.Objects.Where(g => g.activeInHierarchy && (rest == "" || g.CompareTag(rest))))
                    Console.WriteLine($"{Path(g)} {g.transform.position} {g.tag}");
                break;
            case "quit":
                Application.Quit();
                break;
            default:
                Console.WriteLine($"unknown command: {line}");
                break;
        }
    }

    static float Number(string s) => float.Parse(s, CultureInfo.InvariantCulture);

    static string Path(GameObject g) => g.transform.parent == null ? g.name : Path(g.transform.parent.gameObject) + "/" + g.name;

    /// <summary>An active object by name or path, as GameObject.Find looks it up.</summary>
    static GameObject Find(string name)
    {
        // A name holding '/' (the recipe book's <b>…</b> buttons) is also looked up whole.
        GameObject g = GameObject.Find(name) ?? Engine.Objects.FirstOrDefault(o => o.activeInHierarchy && o.name == name);
        if (g == null) Console.WriteLine($"no {name} here");
        return g;
    }

    static T Control<T>(string name) where T : Selectable
    {
        T control = Find(name)?.GetComponent<T>();
        if (control != null && control.IsPressable()) return control;
        if (control != null) Console.WriteLine($"{name} is locked");
        return null;
    }

    static void Click(string name)
    {
        Selectable control = Control<Selectable>(name);
        if (control is IPointerClickHandler clickable) clickable.OnPointerClick(new PointerEventData { pointerEnter = control.gameObject });
        else if (control != null) Console.WriteLine($"{name} is not a button or a toggle");
    }

    /// <summary>The scene's name, then every text, button, toggle, slider and input field a user sees.</summary>
    static void Screen()
    {
        Console.WriteLine($"scene {SceneManager.GetActiveScene().name}");
        foreach (GameObject g in Engine.Objects.Where(g => g.activeInHierarchy && Canvas.Shown(g)))
        {
            string n = g.name;
            if (g.GetComponent<Button>() is Button b && b.enabled)
                Console.WriteLine($"button {n}{Sprite(b.image)}{(b.IsPressable() ? "" : " (locked)")}");
            if (g.GetComponent<Toggle>() is Toggle t && t.enabled)
                Console.WriteLine($"toggle {n} {(t.isOn ? "on" : "off")}{(t.IsPressable() ? "" : " (locked)")}");
            if (g.GetComponent<Slider>() is Slider s && s.enabled)
                Console.WriteLine($"slider {n} {s.value}");
            if (g.GetComponent<TMP_InputField>() is TMP_InputField i && i.enabled)
                Console.WriteLine($"input {n} \"{i.text}\"");
            if (g.GetComponent<TMP_Text>() is TMP_Text text && text.enabled)
                Console.WriteLine($"text {n} \"{text.VisibleText.Replace("\r", "").Replace("\n", "\\n")}\"" +
                    (text.color != Color.white ? $" color {text.color}" : "") + (text.faceColor != Color.white ? $" face {text.faceColor}" : ""));
        }
    }

    static string Sprite(Image image) => image != null && image.sprite ? $" [{image.sprite.name}]" : "";

    /// <summary>Active state, position, tag, the public fields of its game components and the stand-in components' state.</summary>
    static void Show(string name)
    {
        GameObject g = Engine.Objects.FirstOrDefault(o => o.name == name || Path(o) == name || Path(o).EndsWith("/" + name));
        if (g == null)
        {
            Console.WriteLine($"no {name} here");
            return;
        }
        Console.WriteLine($"{Path(g)}: {(g.activeInHierarchy ? "active" : g.activeSelf ? "hidden by a parent" : "inactive")}, " +
            $"position {g.transform.position}, rotation {g.transform.eulerAngles}, scale {g.transform.localScale}, tag {g.tag}");
        foreach (Component c in g.GetComponents<Component>())
        {
            if (c.GetType().Assembly != typeof(GameObject).Assembly)
            {
                var fields = c.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance).Select(f => $"{f.Name} = {Format(f.GetValue(c))}");
                Console.WriteLine($"  {c.GetType().Name}{(c is Behaviour b && !b.enabled ? " (disabled)" : "")}: {string.Join("; ", fields)}");
            }
            else if (c.Describe() is string state) Console.WriteLine("  " + state);
        }
    }

    static string Format(object value) => value switch
    {
        null => "null",
        UnityEngine.Object o => o ? o.name : "null",
        string s => $"\"{s}\"",
        float f => f.ToString("0.###", CultureInfo.InvariantCulture),
        IEnumerable list => "[" + string.Join(", ", list.Cast<object>().Select(Format)) + "]",
        _ => value.ToString(),
    };
}
