// Typed commands, one a line: each turns into input for the next frame(s) and runs at least one frame.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using StandIn;
using TMPro;
using UnityEngine;
using UnityEngine.Rendering;
using UnityEngine.Rendering.Universal;
using UnityEngine.UI;

/// <summary>
/// Every command that Run accepts ends by calling Engine.Frame or Engine.Run, so the engine
/// advances at least once before the next line is read. Commands that set input (mouse, key, scroll
/// and the rest) change HostInput first and only then advance.
/// </summary>
public static class Commands
{
    /// <summary>
    /// Execute prints this text whenever Run rejects a line, so it should name every command and
    /// argument count that Run accepts.
    /// </summary>
    public const string Usage = "usage: wait S | mouse X Y | key K | hold K S | button B | drag DX DY | scroll D"
        + " | click NAME | enter NAME | exit NAME | set NAME VALUE | show [NAME] | quit";

    /// <summary>
    /// The number of mouse moves in Drag. With 5 steps, an offset of (100, 0) moves the mouse 20
    /// pixels each frame, and the last step lands exactly on the full offset because step /
    /// DragSteps reaches 1.
    /// </summary>
    private const int DragSteps = 5;

    /// <summary>
    /// Runs one command line; false after "quit". Blank lines are skipped.
    /// </summary>
    public static bool Execute(string line, TextWriter output)
    {
        // A null separator splits on any whitespace, and RemoveEmptyEntries drops the empty pieces
        // between runs of spaces. So "  mouse   10 20 " gives three words, and a blank or
        // all-space line gives none.
        string[] words = line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0)
        {
            return true;
        }
        // Only the command word is lowered. Arguments keep their case, so the object names used by
        // click, set and show must match exactly.
        string command = words[0].ToLowerInvariant();
        // quit is handled here rather than in Run so the caller can stop its loop. Any words after
        // quit are ignored.
        if (command == "quit")
        {
            return false;
        }
        // An unknown command, a wrong word count or an argument that will not parse all print the
        // usage. The method still returns true, so the session goes on.
        if (!Run(command, words, output))
        {
            output.WriteLine(Usage);
        }
        return true;
    }

    /// <summary>
    /// False when the command or its arguments are not understood.
    /// </summary>
    private static bool Run(string command, string[] words, TextWriter output)
    {
        // Each case checks its word count and parses its arguments inside the when guard. If any
        // check fails, control falls to default before any input is changed, so a rejected line
        // has no effect.
        switch (command)
        {
            // The number is parsed with the invariant culture, so "0.5" is accepted and "0,5" is
            // rejected. The value goes to Engine.Run as it was parsed.
            case "wait" when words.Length == 2 && TryFloat(words[1], out float seconds):
                Engine.Run(seconds);
                return true;
            case "mouse" when words.Length == 3 && TryFloat(words[1], out float x) && TryFloat(words[2], out float y):
                // The position is in screen pixels with z set to 0. It stays set after this
                // command, and Drag starts from it.
                HostInput.MousePosition = new Vector3(x, y, 0);
                Engine.Frame();
                return true;
            // The key is pressed and then exactly one frame is run.
            case "key" when words.Length == 2 && TryKey(words[1], out KeyCode key):
                HostInput.Press(key);
                Engine.Frame();
                return true;
            // The key stays down across the whole Engine.Run. After it is released, one more frame
            // runs so the release is processed before the next command.
            case "hold" when words.Length == 3 && TryKey(words[1], out KeyCode held) && TryFloat(words[2], out float duration):
                HostInput.Hold(held);
                Engine.Run(duration);
                HostInput.Release(held);
                Engine.Frame();
                return true;
            // Only buttons 0, 1 and 2 pass this guard; any other number prints the usage.
            case "button" when words.Length == 2 && int.TryParse(words[1], out int button) && button >= 0 && button <= 2:
                HostInput.PressMouse(button);
                Engine.Frame();
                return true;
            case "drag" when words.Length == 3 && TryFloat(words[1], out float dx) && TryFloat(words[2], out float dy):
                Drag(new Vector3(dx, dy, 0));
                return true;
            case "scroll" when words.Length == 2 && TryFloat(words[1], out float delta):
                HostInput.Scroll = delta;
                Engine.Frame();
                return true;
            // The pointer commands always return true, because Pointer reports a missing or
            // unhittable object itself instead of printing the usage.
            case "click" when words.Length == 2:
                Pointer(words[1], Engine.PointerClick, output);
                return true;
            case "enter" when words.Length == 2:
                Pointer(words[1], Engine.PointerEnter, output);
                return true;
            case "exit" when words.Length == 2:
                Pointer(words[1], Engine.PointerExit, output);
                return true;
            case "set" when words.Length == 3:
                SetControl(words[1], words[2], output);
                Engine.Frame();
                return true;
            // Show prints before Engine.Frame runs, so the listing shows the state as it was
            // before this command's frame.
            case "show" when words.Length <= 2:
                Show(words.Length == 2 ? words[1] : null, output);
                Engine.Frame();
                return true;
            default:
                return false;
        }
    }

    /// <summary>
    /// The middle button is held while the mouse moves by the offset over a few frames, then released.
    /// </summary>
    private static void Drag(Vector3 offset)
    {
        // The start is saved so that each step is placed at start plus a fraction of the offset
        // rather than being added up from the last step. For example, from (960, 540) with offset
        // (100, -50), step 1 goes to (980, 530) and step 5 to (1060, 490).
        Vector3 start = HostInput.MousePosition;
        // The button is held for one frame at the start position before the mouse moves, so the
        // press happens where the drag begins. A whole drag takes 1 + DragSteps + 1 frames, which
        // is 7.
        HostInput.HoldMouse(2);
        Engine.Frame();
        for (int step = 1; step <= DragSteps; step++)
        {
            HostInput.MousePosition = start + offset * ((float)step / DragSteps);
            Engine.Frame();
        }
        // After the release, the mouse stays at the end position for later commands.
        HostInput.ReleaseMouse(2);
        Engine.Frame();
    }

    /// <summary>
    /// Finds an active object by name and hands it to one of the Engine pointer functions. A false
    /// result from that function is reported as nothing being hittable. A frame runs in every case,
    /// found or not.
    /// </summary>
    private static void Pointer(string name, Func<GameObject, bool> send, TextWriter output)
    {
        GameObject target = Engine.FindActive(name);
        if (target == null)
        {
            output.WriteLine("no active object named " + name);
        }
        else if (!send(target))
        {
            output.WriteLine(name + " shows nothing the pointer can hit");
        }
        Engine.Frame();
    }

    /// <summary>
    /// Moves a control as the user would, so its change event is raised.
    /// </summary>
    private static void SetControl(string name, string value, TextWriter output)
    {
        GameObject target = Engine.FindActive(name);
        if (target == null)
        {
            output.WriteLine("no active object named " + name);
        }
        else if (target.GetComponent<Slider>() is Slider slider && TryFloat(value, out float number))
        {
            // The value is set through the property, as a user's change would be, rather than
            // through a method that skips notification.
            slider.value = number;
        }
        else if (target.GetComponent<Toggle>() is Toggle toggle && TryBool(value, out bool on))
        {
            // Toggles accept true/on/1 and false/off/0, in any case (see TryBool).
            toggle.isOn = on;
        }
        else if (target.GetComponent<TMP_Dropdown>() is TMP_Dropdown dropdown && int.TryParse(value, out int index))
        {
            dropdown.value = index;
        }
        else
        {
            output.WriteLine(name + " has no slider, toggle or dropdown that takes " + value);
        }
    }

    /// <summary>
    /// Every active loaded object (or the subtree of each active object named NAME), indented by
    /// depth, with the state of what it shows.
    /// </summary>
    private static void Show(string name, TextWriter output)
    {
        if (name == null)
        {
            output.WriteLine("scene " + UnityEngine.SceneManagement.SceneManager.GetActiveScene().name + ", time " + F(Time.time));
            // The roots are copied to a list before anything is printed. ShowTree then skips any
            // root that is inactive.
            foreach (GameObject root in Engine.Roots().ToList())
            {
                ShowTree(root, 0, output);
            }
            return;
        }
        // This searches below every root and keeps each object whose name matches exactly. If a
        // matching object sits inside another matching object, its subtree is printed twice: once
        // on its own and once inside its parent's.
        List<GameObject> targets = Engine.Roots().SelectMany(root => root.GetComponentsInChildren<Transform>())
            .Select(t => t.gameObject).Where(go => go.name == name).ToList();
        // When nothing matches, only this message is printed, with no scene header.
        if (targets.Count == 0)
        {
            output.WriteLine("no active object named " + name);
        }
        foreach (GameObject target in targets)
        {
            ShowTree(target, 0, output);
        }
    }

    private static void ShowTree(GameObject go, int depth, TextWriter output)
    {
        // An inactive object is skipped together with all of its children.
        if (!go.activeInHierarchy)
        {
            return;
        }
        Transform t = go.transform;
        StringBuilder line = new StringBuilder();
        // The indent is two spaces per level of depth. Position and rotation are world values,
        // while scale is local.
        line.Append(' ', depth * 2).Append(go.name)
            .Append(" pos ").Append(F(t.position))
            .Append(" rot ").Append(F(t.eulerAngles))
            .Append(" scale ").Append(F(t.localScale));
        foreach (string state in States(go))
        {
            line.Append(" | ").Append(state);
        }
        output.WriteLine(line.ToString());
        // Children are printed in transform order, one level deeper.
        foreach (Transform child in t)
        {
            ShowTree(child.gameObject, depth + 1, output);
        }
    }

    /// <summary>
    /// Gives one entry for each recognised component on the object, always in this fixed order. An
    /// object with none of these components gets no entries, and its line ends after the scale.
    /// </summary>
    private static IEnumerable<string> States(GameObject go)
    {
        if (go.GetComponent<Image>() is Image image)
        {
            yield return "image " + (image.sprite == null ? "none" : image.sprite.name) + " " + F(image.color) + (image.enabled ? "" : " disabled");
        }
        if (go.GetComponent<TextMeshProUGUI>() is TextMeshProUGUI text)
        {
            // Newlines are escaped so that each object stays on one output line.
            yield return "text \"" + text.text.Replace("\n", "\\n") + "\" " + F(text.color);
        }
        if (go.GetComponent<Slider>() is Slider slider)
        {
            yield return "slider " + F(slider.value);
        }
        if (go.GetComponent<Toggle>() is Toggle toggle)
        {
            yield return "toggle " + (toggle.isOn ? "on" : "off");
        }
        if (go.GetComponent<Scrollbar>() is Scrollbar scrollbar)
        {
            yield return "scrollbar " + F(scrollbar.value);
        }
        if (go.GetComponent<TMP_Dropdown>() is TMP_Dropdown dropdown)
        {
            yield return "dropdown " + dropdown.value + " [" + string.Join(", ", dropdown.options.Select(o => o.text)) + "]";
        }
        if (go.GetComponent<AudioSource>() is AudioSource audio)
        {
            // The name of the last one-shot clip is added only when LastOneShot is set.
            yield return "audio " + (audio.clip == null ? "none" : audio.clip.name) + " volume " + F(audio.volume)
                + (audio.isPlaying ? " playing" : " stopped")
                + (audio.LastOneShot == null ? "" : " last one-shot " + audio.LastOneShot.name);
        }
        if (go.GetComponent<Renderer>() is Renderer renderer)
        {
            // Prints one colour for each material on the renderer, separated by spaces.
            yield return "colour " + string.Join(" ", renderer.materials.Select(m => F(m.color)));
        }
        if (go.GetComponent<Light>() is Light light)
        {
            yield return "light " + F(light.intensity);
        }
        if (go.GetComponent<Animator>() is Animator animator)
        {
            yield return "animator triggers [" + string.Join(", ", animator.Triggers) + "]";
        }
        // Particle systems are listed only while they are playing.
        if (go.GetComponent<ParticleSystem>() is ParticleSystem particles && particles.isPlaying)
        {
            yield return "particles playing";
        }
        // Listed only when the volume has a profile that holds ColorAdjustments.
        if (go.GetComponent<Volume>() is Volume volume && volume.profile != null && volume.profile.TryGet(out ColorAdjustments adjustments))
        {
            yield return "colour filter " + F(adjustments.colorFilter.value) + (adjustments.active ? "" : " inactive");
        }
    }

    private static bool TryFloat(string text, out float value)
    {
        // NumberStyles.Float allows a sign, a decimal point, an exponent and surrounding spaces,
        // but not thousands separators. The invariant culture fixes '.' as the decimal mark.
        return float.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out value);
    }

    private static bool TryKey(string text, out KeyCode key)
    {
        // Names are matched without regard to case, so "space" gives KeyCode.Space. Enum.TryParse
        // also accepts digit strings, so IsDefined is checked to reject numbers that are not named
        // KeyCode values.
        return Enum.TryParse(text, true, out key) && Enum.IsDefined(typeof(KeyCode), key);
    }

    private static bool TryBool(string text, out bool value)
    {
        // Accepts three spellings for each value. On failure, value is false and the method
        // returns false.
        switch (text.ToLowerInvariant())
        {
            case "true": case "on": case "1":
                value = true;
                return true;
            case "false": case "off": case "0":
                value = false;
                return true;
            default:
                value = false;
                return false;
        }
    }

    private static string F(float value)
    {
        // Rounds to three decimals and prints without trailing zeros: 1.23456 prints as "1.235"
        // and 1 prints as "1". The equality test turns a negative zero, such as -0.0004 rounded,
        // into plain 0, so "-0" never appears.
        float rounded = MathF.Round(value, 3);
        return (rounded == 0 ? 0f : rounded).ToString("0.###", CultureInfo.InvariantCulture);
    }

    /// <summary>
    /// Each component is formatted with the float F, for example "(0, 8, -12)".
    /// </summary>
    private static string F(Vector3 v) => "(" + F(v.x) + ", " + F(v.y) + ", " + F(v.z) + ")";

    private static string F(Color c) => "rgba(" + F(c.r) + ", " + F(c.g) + ", " + F(c.b) + ", " + F(c.a) + ")";
}
