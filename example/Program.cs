/*
 * Drives the game from text. Main registers the scene builders and loads the main menu. It then
 * echoes each line of standard input with a leading "> " and hands it to Commands.Run, until input
 * ends or Engine.HasQuit is set. Run splits a line into a verb and arguments and checks that any
 * named objects are live. It then either changes the shared Input and Screen state directly,
 * prints the scene, or wraps a click, slider or toggle change, contact or pause message in an
 * action. Most accepted commands end with one Engine.Frame that delivers that action inside the
 * frame; wait runs many frames and show runs none.
 */
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Does the engine's part: registers the scenes, loads scene_mainMenu, then plays typed commands
/// from standard input, one a line, until the input ends or the game quits.
/// </summary>
public static class Program
{
    public static void Main()
    {
        Scenes.Register();
        Engine.Load("scene_mainMenu");
        string line;
        // HasQuit is tested before reading, so a quit caused by the last command stops the loop
        // without consuming another line.
        while (!Engine.HasQuit && (line = Console.ReadLine()) != null)
        {
            Console.WriteLine("> " + line);
            Commands.Run(line);
        }
    }
}

/// <summary>Turns a typed command into the player's input, or the physics engine's report, and runs frames.</summary>
public static class Commands
{
    public static void Run(string line)
    {
        var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0) return;
        // show and click take one name, which may hold spaces: the rest of the line.
        var args = (words[0] == "show" || words[0] == "click" ? line.Trim().Split(' ', 2, StringSplitOptions.TrimEntries) : words).Skip(1).ToArray();
        GameObject target = null;
        Action input = null;
        if (new[] { "click", "set", "contact", "part" }.Contains(words[0]) || (words[0] == "show" && args.Length > 0))
        {
            // contact and part name two objects and both must be live; every other verb checks
            // only its first argument. A missing name prints a message and runs no frame.
            foreach (var name in args.Take(words[0] == "contact" || words[0] == "part" ? 2 : 1))
                if ((target = GameObject.Find(name)) == null) { Console.WriteLine("no active object named " + name); return; }
            // The loop leaves target on the last name it checked, so target is reset to the first
            // argument, the object the command acts on.
            target = GameObject.Find(args[0]);
        }
        // A verb given alone gets a trailing slash, so show and background match their no-argument
        // cases, while a bare wait, key or axis falls to the unknown-command case instead of
        // reading args[0].
        switch (words.Length > 1 ? words[0] : words[0] + "/")
        {
            case "wait" when float.TryParse(args[0], NumberStyles.Float, CultureInfo.InvariantCulture, out var seconds):
                // Counts whole frames of unscaled FrameStep: at 60 frames a second, wait 1 runs 60
                // frames. The 1e-4 slack keeps float rounding of t after the sixtieth step from
                // adding a sixty-first frame.
                for (var t = 0f; t < seconds - 1e-4f && !Engine.HasQuit; t += Engine.FrameStep) Engine.Frame();
                return;
            // The key is held for one frame and released before the frame run at the end of Run,
            // so a key press spans two frames.
            case "key" when Enum.TryParse<KeyCode>(args[0], out var key):
                Input.SetKey(key, true);
                Engine.Frame();
                Input.SetKey(key, false);
                break;
            // Stays held across later commands until a matching up.
            case "down" when Enum.TryParse<KeyCode>(args[0], out var key):
                Input.SetKey(key, true);
                break;
            case "up" when Enum.TryParse<KeyCode>(args[0], out var key):
                Input.SetKey(key, false);
                break;
            case "axis" when float.TryParse(args[0], NumberStyles.Float, CultureInfo.InvariantCulture, out var value):
                Input.horizontal = value;
                break;
            // Replaces all touches with a single one at screen pixel (x, y) in the given phase.
            case "touch" when args.Length == 3 && float.TryParse(args[0], NumberStyles.Float, CultureInfo.InvariantCulture, out var x)
                && float.TryParse(args[1], NumberStyles.Float, CultureInfo.InvariantCulture, out var y) && Enum.TryParse<TouchPhase>(args[2], out var phase):
                Input.touches = new[] { new Touch { position = new Vector2(x, y), phase = phase } };
                break;
            case "screen" when args.Length == 2 && int.TryParse(args[0], out var width) && int.TryParse(args[1], out var height):
                Screen.width = width;
                Screen.height = height;
                break;
            case "click":
                var button = target.GetComponent<Button>();
                // The checks run inside the frame, when the click is delivered. A button that is
                // disabled, not interactable, or under a zero scale or a disabled Canvas is
                // silently ignored.
                input = () => { if (button != null && button.enabled && button.interactable && Shown(target.transform)) button.onClick.Invoke(); };
                break;
            // The single | runs both parses, so one argument can feed a Slider or a Toggle: set X
            // 0.5 gives number 0.5 and on false, and set X true gives on true and number 0.
            case "set" when args.Length == 2 && (float.TryParse(args[1], NumberStyles.Float, CultureInfo.InvariantCulture, out var number) | bool.TryParse(args[1], out var on)):
                input = () =>
                {
                    if (target.GetComponent<Slider>() is Slider slider) slider.value = number;
                    if (target.GetComponent<Toggle>() is Toggle toggle) toggle.isOn = on;
                };
                break;
            case "contact" when args.Length == 2:
            case "part" when args.Length == 2:
                // The second object is looked up again when the frame delivers the input; the last
                // argument is true only for contact.
                input = () => Physics2D.Contact(target, GameObject.Find(args[1]), words[0] == "contact");
                break;
            case "background/":
                input = () => { foreach (var go in Engine.Live) go.SendMessage("OnApplicationPause", true); };
                break;
            case "show/":
                foreach (var go in Engine.Live) Console.WriteLine(go.name + ": " + string.Join(", ", go.GetComponents<Component>().Select(c => c.GetType().Name)));
                return;
            case "show":
                Show(target);
                return;
            default:
                Console.WriteLine("unknown command: " + line);
                return;
        }
        // Any input is delivered within this frame, after pending Start calls and before
        // FixedUpdate.
        Engine.Frame(input);
    }

    /// <summary>As on a screen: no zero scale and no disabled Canvas, on the object or a parent.</summary>
    static bool Shown(Transform t) => t == null ||
        (t.localScale.x != 0 && t.localScale.y != 0 && (t.GetComponent<Canvas>() is not Canvas c || c.enabled) && Shown(t.parent));

    static void Show(GameObject go)
    {
        Console.WriteLine(go.name + " position " + go.transform.position + " scale " + go.transform.localScale);
        foreach (var c in go.GetComponents<Component>())
        {
            var type = c.GetType();
            var members = type.GetFields().Where(f => !f.IsStatic).Select(f => (f.Name, f.DeclaringType, Get: (Func<object>)(() => f.GetValue(c))))
                .Concat(type.GetProperties().Where(p => p.GetIndexParameters().Length == 0).Select(p => (p.Name, p.DeclaringType, Get: (Func<object>)(() => p.GetValue(c)))));
            // IsSubclassOf excludes Component itself and Object, so name, tag, gameObject and
            // transform are left out while Behaviour.enabled is kept.
            foreach (var m in members.Where(m => m.DeclaringType.IsSubclassOf(typeof(Component))))
            {
                object value;
                // A getter that throws is skipped instead of ending the listing.
                try { value = m.Get(); } catch { continue; }
                if (value is UnityEngine.Object o) value = o.name;
                // Only simple values print: engine objects were replaced by their name just above,
                // and lists, events and other structures are skipped. Invariant culture keeps a
                // dot as the decimal separator.
                if (value == null || value is string || value.GetType().IsPrimitive || value.GetType().IsEnum || value is Vector2 || value is Vector3 || value is Color || value is Rect)
                    Console.WriteLine(type.Name + "." + m.Name + " = " + Convert.ToString(value ?? "null", CultureInfo.InvariantCulture));
            }
        }
    }
}
