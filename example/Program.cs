// The host's loop: starts the scene given as argument (default 0) and feeds it the commands read
// from stdin, one a line, until the input ends or the game quits.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
    public static void Main(string[] p_Args)
    {
        // Invariant culture makes float.Parse accept '.' as the decimal point, and makes printed
        // vectors and numbers come out the same on every machine, whatever the locale.
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        GameScenes.Register();
        // The first argument picks the scene index. int.Parse is outside the try below, so an
        // argument that is not a number ends the run before any input is read.
        Host.Start(p_Args.Length > 0 ? int.Parse(p_Args[0]) : 0);
        string t_Line;
        // HasQuit is tested before reading, so no line is consumed after the game quits. A null
        // from ReadLine means stdin has ended.
        while (!Host.HasQuit && (t_Line = Console.ReadLine()) != null)
        {
            t_Line = t_Line.Trim();
            // Blank lines and lines starting with # are skipped without an echo and without
            // stepping a frame.
            if (t_Line == "" || t_Line.StartsWith("#"))
            {
                continue;
            }
            // The echo with "> " marks which command produced the output lines that follow it.
            Console.WriteLine("> " + t_Line);
            // The line splits at its first space, so "press Space" gives command "press" and rest
            // "Space". A single word gives an empty rest.
            int t_Space = t_Line.IndexOf(' ');
            string t_Command = t_Space < 0 ? t_Line : t_Line.Substring(0, t_Space);
            string t_Rest = t_Space < 0 ? "" : t_Line.Substring(t_Space + 1).Trim();
            // By default one frame is stepped after a command so its effect lands before the next
            // one. Cases change this count as needed.
            int t_Frames = 1;
            try
            {
                switch (t_Command)
                {
                    case "wait":
                        Host.Run(float.Parse(t_Rest));
                        // wait advances time itself through Host.Run, so no extra frame is stepped
                        // after it.
                        t_Frames = 0;
                        break;
                    case "press":
                        // Down in one frame, up in the next.
                        Host.Press(Enum.Parse<KeyCode>(t_Rest, true));
                        t_Frames = 2;
                        break;
                    case "click":
                        // Two frames are stepped, as for press.
                        Host.Click(0);
                        t_Frames = 2;
                        break;
                    case "aim":
                        Aim(t_Rest);
                        break;
                    case "axis":
                        // The name may hold spaces ("Mouse X"); the value is the last word.
                        int t_Last = t_Rest.LastIndexOf(' ');
                        Host.SetAxis(t_Rest.Substring(0, t_Last), float.Parse(t_Rest.Substring(t_Last + 1)));
                        break;
                    case "show":
                        Show(t_Rest);
                        break;
                    default:
                        // An unknown command still steps its one frame.
                        Console.Error.WriteLine("unknown command: " + t_Command);
                        break;
                }
            }
            catch (Exception e) when (e is FormatException || e is ArgumentException)
            {
                Console.Error.WriteLine("bad command: " + t_Line);
            }
            // Stepping stops early if the game quits partway through a multi-frame command.
            for (int i = 0; i < t_Frames && !Host.HasQuit; i++)
            {
                Host.Step();
            }
        }
    }

    // Turns the main camera to the nearest live object of that name ahead of its rig.
    private static void Aim(string p_Name)
    {
        Camera t_Camera = Camera.main;
        // With no camera tagged MainCamera, aim does nothing.
        if (t_Camera == null)
        {
            return;
        }
        Transform t_Eye = t_Camera.transform;
        // "Ahead" is taken from the camera's parent when it has one, so turning the camera itself
        // does not change which objects count as ahead on the next aim.
        Vector3 t_Ahead = t_Eye.parent != null ? t_Eye.parent.forward : t_Eye.forward;
        // FindObjectsOfType returns only active objects. forward is a unit vector, so the dot
        // product is the distance along it, and targets must be more than one unit ahead. Objects
        // with a disabled collider are dropped, objects without any collider are kept, and the
        // nearest remaining one wins.
        Transform t_Target = UnityEngine.Object.FindObjectsOfType<Transform>()
            .Where(t => t.name == p_Name && Vector3.Dot(t.position - t_Eye.position, t_Ahead) > 1)
            .Where(t => t.GetComponent<Collider>() == null || t.GetComponent<Collider>().enabled)
            .OrderBy(t => Vector3.Distance(t.position, t_Eye.position)).FirstOrDefault();
        if (t_Target != null)
        {
            // Only the camera turns; its parent rig keeps its rotation.
            t_Eye.LookAt(t_Target.position);
        }
    }

    // Prints the object's place and state and what its UI, renderer, light and audio parts show.
    private static void Show(string p_Name)
    {
        // The name "GUI" lists the entries of GUI.Drawn instead of looking up an object.
        if (p_Name == "GUI")
        {
            GUI.Drawn.ForEach(d => Console.WriteLine("  " + d));
            return;
        }
        // Active objects first, then the inactive ones under them.
        List<Transform> t_All = UnityEngine.Object.FindObjectsOfType<Transform>().ToList();
        // Count is read on every pass, so appended children are visited too. That reaches inactive
        // objects at any depth. Only inactive children are appended, because active ones are
        // already in the list, so nothing is added twice.
        for (int i = 0; i < t_All.Count; i++)
        {
            t_All.AddRange(Enumerable.Range(0, t_All[i].childCount).Select(t_All[i].GetChild).Where(t => !t.gameObject.activeInHierarchy));
        }
        // The first match wins, so when names repeat an active object is preferred over an
        // inactive one.
        Transform t_Found = t_All.FirstOrDefault(t => t.name == p_Name);
        if (t_Found == null)
        {
            Console.WriteLine(p_Name + ": not found");
            return;
        }
        Console.WriteLine(p_Name + ": position " + t_Found.position + " rotation " + t_Found.eulerAngles + " scale " + t_Found.localScale + " active " + t_Found.gameObject.activeInHierarchy);
        foreach (Component t_Part in t_Found.gameObject.GetComponents<Component>())
        {
            // Components that Describe does not handle, such as Transform, return null and print
            // nothing.
            string t_State = Describe(t_Part);
            if (t_State != null)
            {
                Console.WriteLine("  " + t_Part.GetType().Name + ": " + t_State);
            }
        }
    }

    /// <summary>
    /// Switches on the runtime type and uses the first case that matches. Any type not listed gives
    /// null, which makes Show skip it.
    /// </summary>
    private static string Describe(Component p_Part)
    {
        switch (p_Part)
        {
            case Text t_Text:
                return "\"" + t_Text.text + "\" " + t_Text.color + (t_Text.enabled ? "" : " disabled");
            case Image t_Image:
                return (t_Image.overrideSprite != null ? "sprite " + t_Image.overrideSprite.name + " " : "") + t_Image.color + " alpha " + t_Image.CurrentAlpha.ToString("F2") + (t_Image.enabled ? "" : " disabled");
            case RawImage t_Raw:
                // With no texture, the ?. makes the name null, and string concatenation prints it
                // as empty.
                return "texture " + t_Raw.texture?.name + " " + t_Raw.color;
            case Slider t_Slider:
                return "value " + t_Slider.value.ToString("F2") + " of " + t_Slider.maxValue;
            case Renderer t_Renderer:
                return "material " + t_Renderer.sharedMaterial?.name + " " + t_Renderer.sharedMaterial?.color + (t_Renderer.enabled ? "" : " hidden");
            case Light t_Light:
                return t_Light.color.ToString();
            case Camera t_View:
                return "background " + t_View.backgroundColor;
            case AudioSource t_Audio:
                return "clip " + t_Audio.clip?.name + ", last played " + t_Audio.LastPlayed + (t_Audio.isPlaying ? ", playing" : "");
            case Animator t_Animator:
                return "state " + t_Animator.CurrentState + ", trigger " + t_Animator.LastTrigger + (t_Animator.enabled ? "" : ", off");
            case Animation t_Animation:
                // With no default clip, or no state for it, the result is null and Show omits the
                // line.
                AnimationState t_State = t_Animation.clip != null ? t_Animation[t_Animation.clip.name] : null;
                // An enabled AnimationState is what Show reports as playing.
                return t_State == null ? null : t_State.name + " time " + t_State.time.ToString("F2") + " speed " + t_State.speed.ToString("F2") + (t_State.enabled ? ", playing" : "");
            case GUIText t_Gui:
                return "\"" + t_Gui.text + "\"";
            default:
                return null;
        }
    }
}
