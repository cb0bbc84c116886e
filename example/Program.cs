// Stands in for the Unity player, which can't be had here: registers the scene "scene", loads it and runs its
// frames from commands typed on standard input, printing the game's state after each.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Program
{
    /// <summary>
    /// Holds the last text printed for each Text component. A Text not seen yet gives null, so its
    /// first text is printed even when it is empty.
    /// </summary>
    static Dictionary<Text, string> PrintedTexts = new Dictionary<Text, string>();

    public static void Main()
    {
        Load();
        string line;
        // Stops at the end of input, or once Application.Quit has set Engine.Quit.
        while (!Engine.Quit && (line = Console.ReadLine()) != null)
        {
            Run(line.Trim());
        }
    }

    public static void Load()
    {
        // LoadScene looks the builder up by name, so it must be registered first; LoadScene then
        // clears all objects and builds them anew.
        SceneManager.Builders["scene"] = Scene.Build;
        SceneManager.LoadScene("scene");
        Engine.Frame();
        PrintState();
    }

    // Keys and a count: taps them; Object.Method(arg): clicks; Object.member=value: sets.
    public static void Run(string line)
    {
        // Group 1 is the object, group 2 the member, group 3 the text inside parentheses for a
        // call, and group 4 the text after = for a setting.
        Match member = Regex.Match(line, @"^(\w+)\.(\w+)(?:\((.*)\)|=(.*))$");
        // "J 2" gives the name J and a count of 2, while "J K L" gives three names and a count of
        // 1.
        Match keys = Regex.Match(line, @"^([A-Za-z ]+?)(?: (\d+))?$");
        try
        {
            string said = member.Success ? Act(member) : keys.Success ? Tap(keys.Groups[1].Value.Split(' '), keys.Groups[2].Success ? int.Parse(keys.Groups[2].Value) : 1) : "Can't read: " + line;
            if (said != null) Console.WriteLine(said);
        }
        catch (Exception e)
        {
            // Reflection wraps the exception of a called method, so the inner exception carries
            // the message.
            Console.WriteLine("Can't do " + line + ": " + (e.InnerException ?? e).Message);
        }
        PrintState();
    }

    static string Tap(string[] names, int count)
    {
        KeyCode[] codes = names.Select(Enum.Parse<KeyCode>).ToArray();
        for (int i = 0; i < count; i++)
        {
            // The keys go down for one frame and up for the next, so Input.GetKeyDown sees a new
            // press on each tap; a count of 0 runs no frame.
            Input.keys.UnionWith(codes);
            Engine.Frame();
            Input.keys.Clear();
            Engine.Frame();
        }
        return null;
    }

    static string Act(Match member)
    {
        // Objects inside a hidden panel count as not shown, and the first shown object with the
        // name is used.
        GameObject go = Engine.Objects.FirstOrDefault(o => o.name == member.Groups[1].Value && o.activeInHierarchy);
        if (go == null) return member.Groups[1].Value + " is not shown: it can't be clicked";
        string name = member.Groups[2].Value, value = member.Groups[4].Value;
        // Components are tried in the order they were added, and one that lacks the member is
        // skipped.
        foreach (Component c in go.components)
        {
            MethodInfo method = c.GetType().GetMethod(name);
            FieldInfo field = c.GetType().GetField(name);
            PropertyInfo property = c.GetType().GetProperty(name);
            if (member.Groups[3].Success && method != null)
            {
                // The whole text in the parentheses is parsed for each parameter, and a frame then
                // runs so the call's effects show.
                object result = method.Invoke(c, method.GetParameters().Select(p => Parse(member.Groups[3].Value, p.ParameterType)).ToArray());
                Engine.Frame();
                return method.ReturnType == typeof(void) ? null : name + " returned " + result;
            }
            // A field wins over a property of the same name, and setting runs no frame.
            if (member.Groups[4].Success && field != null) field.SetValue(c, Parse(value, field.FieldType));
            else if (member.Groups[4].Success && property != null) property.SetValue(c, Parse(value, property.PropertyType));
            else continue;
            return null;
        }
        return go.name + " has no " + name;
    }

    static object Parse(string text, Type type)
    {
        // The invariant culture makes "0.25" read as a quarter whatever the machine's locale.
        return type.IsEnum ? Enum.Parse(type, text) : Convert.ChangeType(text, type, CultureInfo.InvariantCulture);
    }

    static void PrintState()
    {
        GameController game = GameController.obj;
        Clamp clamp = (Clamp)UnityEngine.Object.FindObjectsOfType(typeof(Clamp))[0];
        // Lists the Refs GameObject fields that are active in the hierarchy, in field order;
        // fields of other types give null through as and are dropped.
        IEnumerable<string> shown = typeof(Refs).GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly).Select(f => f.GetValue(Refs.obj) as GameObject).Where(g => g != null && g.activeInHierarchy).Select(g => g.name);
        Console.WriteLine("state " + game.GameState + " | score " + game.Score + " | time scale " + Time.timeScale + " | volume " + game.Volume
            + " | shown " + string.Join(" ", shown) + " | camera " + Camera.main.transform.position + " | clamp " + clamp.transform.position
            + (clamp.Carrying == null ? " carrying nothing" : " carrying a box") + " | boxes " + string.Join(" ", game.Targets.Select(t => t.transform.position))
            + " | siphon " + game.Siphon.transform.position);
        foreach (Text text in UnityEngine.Object.FindObjectsOfType(typeof(Text)))
        {
            if (PrintedTexts.GetValueOrDefault(text) != text.text)
            {
                PrintedTexts[text] = text.text;
                // Newlines are escaped to keep each text on one line.
                Console.WriteLine("  " + text.name + ": " + text.text.Replace("\n", "\\n"));
            }
        }
    }
}
