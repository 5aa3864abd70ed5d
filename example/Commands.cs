/*
 * Turns one typed line into input on the running scene and then prints what the screen shows. Run
 * splits the line into at most three words and hands them to Do. Do either advances Engine time,
 * sets device input, or finds a named object and sends it a message or sets an NGUI value, then
 * lets SETTLE seconds pass. Screen builds the text dump. It clears the list of played sounds each
 * time, so every dump lists only the sounds since the one before.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;
using Object = UnityEngine.Object;

/// <summary>
/// The player's hands: one command a line, then the screen.
/// </summary>
public static class Commands
{
    /// <summary>
    /// After each command but wait, time for the interface's 0.3 s fades to end.
    /// </summary>
    const float SETTLE = 0.4f;

    public static void Run(string line)
    {
        // A count of 3 keeps everything after the second word as the third, so "type _scoreInput
        // some text" fills the input with "some text".
        string[] words = line.Trim().Split(' ', 3, StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0)
            return;
        // A missing word gives IndexOutOfRangeException and an unreadable number gives
        // FormatException; both print "Bad command" and no screen, while other exceptions are not
        // caught here.
        try
        {
            // False means Do refused the command and has already printed why, so no screen
            // follows.
            if (!Do(words))
                return;
        }
        catch (Exception e) when (e is IndexOutOfRangeException || e is FormatException || e is NullReferenceException)
        {
            Console.WriteLine("Bad command: " + line);
            return;
        }
        Console.Write(Screen());
    }

    static bool Do(string[] words)
    {
        // Checking the verb first keeps an unknown verb from reaching GameObject.Find with a
        // possibly absent second word.
        if (!"wait key tilt click press release type slide".Split(' ').Contains(words[0]))
        {
            Console.WriteLine("Unknown command: " + words[0]);
            return false;
        }
        if (words[0] == "wait")
        {
            // "wait 2" runs the engine for 2 seconds; unlike the other verbs, no SETTLE time is
            // added.
            Engine.Run(Number(words[1]));
            return true;
        }
        if (words[0] == "key" || words[0] == "tilt")
        {
            if (words[0] == "tilt")
                Input.acceleration = new Vector3(Number(words[1]), 0, 0);
            else if (Enum.TryParse(words[1], out KeyCode key))
                Input.Press(key);
            else
            {
                Console.WriteLine("Unknown key: " + words[1]);
                return false;
            }
            Engine.Run(SETTLE);
            return true;
        }
        // Every verb left needs an object, looked up by the name that Scene gave it.
        GameObject target = GameObject.Find(words[1]);
        if (target == null)
        {
            Console.WriteLine("Unknown object: " + words[1]);
            return false;
        }
        switch (words[0])
        {
            case "click":
                // The third word is the method to call, e.g. "click PGameModeSelection TimeTrial"
                // reaches that class's private TimeTrial, as SendMessage calls private methods
                // too.
                target.SendMessage(words[2]);
                break;
            case "press":
            case "release":
                // Sends true for press and false for release, the same argument NGUI gives a
                // button's OnPress, which Pedal reads.
                target.SendMessage("OnPress", words[0] == "press");
                break;
            case "type":
                // With no third word the input is cleared to "".
                target.GetComponent<UIInput>().value = words.Length > 2 ? words[2] : "";
                break;
            case "slide":
                target.GetComponent<UISlider>().value = Number(words[2]);
                break;
        }
        Engine.Run(SETTLE);
        return true;
    }

    static float Number(string text)
    {
        // The invariant culture makes "0.5" parse the same whatever the machine's locale.
        return float.Parse(text, CultureInfo.InvariantCulture);
    }

    /// <summary>
    /// Each visible panel with its active labels, inputs, textures and sliders; what OnGUI drew; the sounds
    /// played since the last screen; and, while a camera is on, where it is and each enabled renderer.
    /// </summary>
    public static string Screen()
    {
        var s = new StringBuilder();
        // A panel faded to alpha 0 by TweenAlpha drops out of the dump even while it stays
        // enabled.
        foreach (UIPanel panel in Object.FindObjectsOfType(typeof(UIPanel)).Cast<UIPanel>().Where(p => p.enabled && p.alpha > 0))
        {
            s.AppendLine("[" + panel.name + "]");
            foreach (Component c in panel.GetComponentsInChildren<Component>())
            {
                // Labels with empty text are skipped. Inputs and sliders are listed without any
                // enabled check.
                if (c is UILabel label && label.enabled && label.text != "")
                    s.AppendLine("  " + label.name + ": " + label.text + (label.color.Equals(Color.white) ? "" : " " + ExtensionMethods.Hex(label.color)));
                else if (c is UIInput input)
                    s.AppendLine("  " + input.name + " (input): " + input.value);
                else if (c is UITexture texture && texture.enabled)
                    s.AppendLine("  " + texture.name + " (texture): " + texture.width + "x" + texture.height);
                else if (c is UISlider slider)
                    s.AppendLine("  " + slider.name + " (slider): " + slider.value.ToString("0.00", CultureInfo.InvariantCulture));
            }
        }
        foreach ((string text, Color color) in GUI.Drawn)
            s.AppendLine("GUI " + ExtensionMethods.Hex(color) + " " + text);
        // Repeats are grouped by name, so two plays of one sound read "name x2".
        if (AudioSource.Played.Count > 0)
            s.AppendLine("Sounds: " + string.Join(", ", AudioSource.Played.GroupBy(n => n).Select(g => g.Key + " x" + g.Count())));
        AudioSource.Played.Clear();
        Camera camera = Object.FindObjectsOfType(typeof(Camera)).Cast<Camera>().FirstOrDefault(c => c.enabled);
        if (camera != null)
            foreach (Behaviour r in Object.FindObjectsOfType(typeof(Renderer)).Cast<Behaviour>().Where(r => r.enabled).Prepend(camera))
            {
                Vector3 f = r.transform.forward;
                // Atan2(x, z) gives degrees clockwise from +z. Adding 360 before the modulo maps
                // negatives, so forward (-1, 0, 0) gives -90 + 360 = 270, while (1, 0, 0) gives
                // 90.
                float heading = (Mathf.Rad2Deg * (float)Math.Atan2(f.x, f.z) + 360) % 360;
                s.AppendLine("  " + r.name + " at " + r.transform.position + " heading " + Mathf.RoundToInt(heading));
            }
        return s.ToString();
    }
}
