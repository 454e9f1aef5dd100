/*
 * The start: does the host's part that Unity's player would do for the app. It sets the server's
 * address from its first argument, builds the scene, runs the engine's frames, and reads commands
 * from standard input, one a line, until the end of input or Application.Quit (see README).
 */
using System;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
    public static int Main(string[] args)
    {
        // The first argument replaces the server address before Scene.Build and the first frames
        // run, so those already see the new address.
        if (args.Length > 0) DataClass.address = args[0];
        Scene.Build();
        // Frames run before the first command is read, so the first command meets the scene after
        // its scripts have had frames, not as Build left it.
        Player.Run(0.5f);
        string line;
        while (!Player.quit && (line = Console.ReadLine()) != null) Console.Write(Execute(line));
        return 0;
    }

    /// Carries out one command, then runs frames for half a second of game time; answers what it shows.
    public static string Execute(string line)
    {
        // Splits into at most three words: the command, a target, and the rest kept whole with its
        // inner spaces. For example, "type Canvas/Login_/ID user 1" gives type, Canvas/Login_/ID
        // and "user 1".
        var words = line.Trim().Split(new[] { ' ' }, 3, StringSplitOptions.RemoveEmptyEntries);
        // A blank line answers with nothing and runs no frames.
        if (words.Length == 0) return "";
        // With no third word the rest is empty, so "toggle X" turns X off and "choose X" fails in
        // int.Parse, answered as an error. A missing target throws on words[1] and is answered the
        // same way.
        var rest = words.Length > 2 ? words[2] : "";
        var output = new StringBuilder();
        try
        {
            switch (words[0])
            {
                case "type": Find(words[1]).GetComponent<InputField>().text = rest; break;
                case "choose": Find(words[1]).GetComponent<Dropdown>().value = int.Parse(rest); break;
                case "toggle": Find(words[1]).GetComponent<Toggle>().isOn = rest == "on"; break;
                case "press": Press(Find(words[1]), rest.Split(new[] { ' ' }, 2)); break;
                // Any arguments are ignored; the key sent is always Escape.
                case "key": Player.KeyUp(KeyCode.Escape); break;
                case "select": Player.selected = Find(words[1]); break;
                // Both numbers are parsed with the invariant culture, so "37.5" reads the same
                // whatever the machine's locale.
                case "location": Input.location.Sample(float.Parse(words[1], CultureInfo.InvariantCulture), float.Parse(rest, CultureInfo.InvariantCulture)); break;
                // After these seconds the command still falls through to the half second below, so
                // "wait 2" runs 2.5 seconds.
                case "wait": Player.Run(float.Parse(words[1], CultureInfo.InvariantCulture)); break;
                case "show":
                    // With a path only that object's tree is printed, otherwise every root
                    // object's. Show returns at once and runs no frames, so looking never changes
                    // the scene.
                    foreach (var root in words.Length > 1 ? new[] { Find(words[1]) } : Player.SceneObjects().Where(o => o.transform.parent == null).ToArray())
                        Show(root, 0, output);
                    return output.ToString();
                // Unknown commands run no frames.
                default: return "unknown command: " + words[0] + "\n";
            }
        }
        catch (Exception e)
        {
            // Press calls through MethodInfo.Invoke, which wraps the called method's exception in
            // a TargetInvocationException, so the inner exception holds the useful message. Errors
            // skip the frames below.
            return "error: " + (e.InnerException ?? e).Message + "\n";
        }
        // Frames after the command let the scripts react before the next line is read. Output is
        // still empty here, so a successful command answers with nothing.
        Player.Run(0.5f);
        return output.ToString();
    }

    /// PATH is names joined by "/"; "NAME#N" is the N-th active child of that name (0 is the first).
    static GameObject Find(string path)
    {
        // Each part narrows the search: roots first, then the children of the object found so far.
        // Without #N the first object of that name counts, active or not; with #N only active ones
        // do, so "Row#1" is the second active child named Row.
        GameObject found = null;
        foreach (var part in path.Trim('/').Split('/'))
        {
            var name = part.Split('#');
            var candidates = (found == null ? Player.SceneObjects().Where(o => o.transform.parent == null)
                                            : Children(found)).Where(o => o.name == name[0]);
            // A non-number after # makes int.Parse throw. An N past the active matches gives null,
            // answered as no object.
            found = name.Length > 1 ? candidates.Where(o => o.activeSelf).ElementAtOrDefault(int.Parse(name[1])) : candidates.FirstOrDefault();
            if (found == null) throw new ArgumentException("no object " + path);
        }
        return found;
    }

    /// <summary>
    /// Direct children in transform order, copied to an array.
    /// </summary>
    static GameObject[] Children(GameObject go)
    {
        return Enumerable.Range(0, go.transform.childCount).Select(i => go.transform.GetChild(i).gameObject).ToArray();
    }

    /// Calls the public METHOD, with an int or string argument, on the component that has it, as a button's On Click does.
    static void Press(GameObject target, string[] call)
    {
        // Components are tried in GetComponents order. The first one with a public method of that
        // name (inherited ones included, as GetMethods returns them) takes the call, provided the
        // method has one parameter when an argument is given and none otherwise.
        foreach (var script in target.GetComponents<MonoBehaviour>())
        {
            var method = script.GetType().GetMethods().FirstOrDefault(m => m.Name == call[0] && m.GetParameters().Length == (call.Length > 1 ? 1 : 0));
            if (method == null) continue;
            // An int parameter gets the argument parsed as int; any other parameter gets the
            // string as it is. No argument passes null, Invoke's form for a call without
            // parameters.
            var args = call.Length > 1 ? new object[] { method.GetParameters()[0].ParameterType == typeof(int) ? (object)int.Parse(call[1]) : call[1] } : null;
            method.Invoke(script, args);
            return;
        }
        throw new ArgumentException("no method " + call[0] + " on " + target.name);
    }

    static void Show(GameObject go, int depth, StringBuilder output)
    {
        // Writes one line per object, indented two spaces per level, followed by markers for the
        // components it has.
        output.Append(' ', depth * 2).Append(go.name);
        var text = go.GetComponent<Text>();
        // Line breaks are escaped so each object stays on one line.
        if (text != null) output.Append(" \"").Append(text.text.Replace("\n", "\\n")).Append('"');
        var field = go.GetComponent<InputField>();
        if (field != null) output.Append(" [").Append(field.text).Append(']');
        var dropdown = go.GetComponent<Dropdown>();
        if (dropdown != null) output.Append(" <").Append(dropdown.captionText.text).Append('>');
        var toggle = go.GetComponent<Toggle>();
        if (toggle != null) output.Append(toggle.isOn ? " (on)" : " (off)");
        // The cast gives both operands the type Graphic; an Image wins over a RawImage.
        var image = (Graphic)go.GetComponent<Image>() ?? go.GetComponent<RawImage>();
        // Alpha and x are printed only when they differ from 1 and 0; for example, the InfoMenu
        // Image shows x=-630.
        if (image != null && image.color.a != 1f) output.Append(" alpha=").Append(image.color.a.ToString(CultureInfo.InvariantCulture));
        var renderer = go.GetComponent<Renderer>();
        if (renderer != null) output.Append(renderer.material.mainTexture == null ? " no texture" : " texture " + renderer.material.mainTexture.width + "x" + renderer.material.mainTexture.height);
        if (go.transform.localPosition.x != 0f) output.Append(" x=").Append(go.transform.localPosition.x.ToString(CultureInfo.InvariantCulture));
        var scroll = go.GetComponent<ScrollRect>();
        if (scroll != null) output.Append(" scroll=").Append(scroll.normalizedPosition.y.ToString("0.00", CultureInfo.InvariantCulture));
        // Only active children are walked, and none under a ScrollRect. Under an InputField or
        // Dropdown only a child named List (such as the year list from YearList) is walked, since
        // their Text and Label already appear as the [text] and <caption> markers.
        output.Append('\n');
        foreach (var child in Children(go))
            if (child.activeSelf && scroll == null && (field == null && dropdown == null || child.name == "List")) Show(child, depth + 1, output);
    }
}
