// The start: it does the engine player's part for the scripts in src/ on the stand-in engine in stubs/.
// It builds the game's scenes (Scenes.cs), loads one, runs one frame for each line it reads from standard
// input and prints what that frame changed.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;

public static class Program {
    public static void Main(string[] args) {
        Scenes.Register();
        Engine.Start(args.Length > 0 ? int.Parse(args[0]) : 0);
        Console.WriteLine(Engine.Events[0]);
        string line;
        for (int frame = 1; (line = Console.ReadLine()) != null; frame++) {
            Console.WriteLine("frame " + frame + ":");
            foreach (string change in Step(line)) Console.WriteLine("  " + change);
        }
    }

    /// <summary>
    /// Runs one frame from a line of input words: key names as KeyCode spells them, Mouse0 and Mouse1
    /// held, MouseX=v and MouseY=v, click=x,y from the screen's top left. Returns what the frame changed.
    /// </summary>
    public static List<string> Step(string line) {
        var held = new HashSet<KeyCode>();
        float mouseX = 0, mouseY = 0;
        Vector2? click = null;
        foreach (string word in line.Split(' ', StringSplitOptions.RemoveEmptyEntries)) {
            string[] pair = word.Split('=');
            float[] values = pair.Length == 2 ? pair[1].Split(',').Select(Number).ToArray() : new float[0];
            if (values.Length == 1 && !float.IsNaN(values[0]) && pair[0] == "MouseX") mouseX = values[0];
            else if (values.Length == 1 && !float.IsNaN(values[0]) && pair[0] == "MouseY") mouseY = values[0];
            else if (values.Length == 2 && !values.Any(float.IsNaN) && pair[0] == "click") click = new Vector2(values[0], values[1]);
            else if (Enum.GetNames(typeof(KeyCode)).Contains(word)) held.Add(Enum.Parse<KeyCode>(word));
            else Console.Error.WriteLine("unknown input word: " + word);
        }
        Dictionary<string, string> before = Snapshot();
        List<string> buttons = Engine.Buttons.ToList();
        Engine.Frame(held, mouseX, mouseY, click);
        var changes = new List<string>(Engine.Events);
        if (Engine.Events.Any(e => e.StartsWith("scene "))) return changes;
        if (!Engine.Buttons.SequenceEqual(buttons)) changes.AddRange(Engine.Buttons.Select(b => "button " + b));
        Dictionary<string, string> after = Snapshot();
        foreach (KeyValuePair<string, string> entry in after) {
            string[] key = entry.Key.Split('\t');
            if (!before.TryGetValue(entry.Key, out string old)) {
                if (key[2] == "") changes.Add(key[1] + " created at " + after[entry.Key + "position"]);
            } else if (old != entry.Value) {
                changes.Add(key[1] + (key[2] == "" ? " made " + entry.Value : " " + key[2] + " " + old + " -> " + entry.Value));
            }
        }
        foreach (string gone in before.Keys.Except(after.Keys).Where(k => k.EndsWith("\t")))
            changes.Add(gone.Split('\t')[1] + " destroyed");
        return changes;
    }

    static float Number(string text) =>
        float.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out float value) ? value : float.NaN;

    /// <summary>
    /// What a player and the inspector see: the cursor, and for each object of the scene whether it is
    /// active, where it stands, and its parts' public fields. Keys are "id, name, what" split by tabs.
    /// </summary>
    static Dictionary<string, string> Snapshot() {
        var state = new Dictionary<string, string> {
            ["0\tScreen\tshowCursor"] = Screen.showCursor.ToString(),
            ["0\tScreen\tlockCursor"] = Screen.lockCursor.ToString(),
        };
        foreach (GameObject gameObject in Engine.Scene) {
            string id = gameObject.GetInstanceID() + "\t" + gameObject.name + "\t";
            state[id] = gameObject.active ? "active" : "inactive";
            state[id + "position"] = gameObject.transform.position.ToString();
            state[id + "rotation"] = gameObject.transform.rotation.ToString();
            foreach (Component part in gameObject.GetComponents<Component>().Where(c => !(c is Transform)))
                foreach (FieldInfo field in part.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance)) {
                    object value = field.GetValue(part);
                    if (value == null || value is ValueType || value is string || value is UnityEngine.Object)
                        state[id + part.GetType().Name + "." + field.Name] = Show(value);
                }
        }
        return state;
    }

    static string Show(object value) {
        if (value is float f) value = Math.Round(f, 3);
        if (value is double d) value = Math.Round(d, 3);
        return value is string text ? "\"" + text + "\"" : value is IFormattable number ? number.ToString(null, CultureInfo.InvariantCulture) : value?.ToString() ?? "none";
    }
}
