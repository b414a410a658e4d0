// Stands in for the player's input: turns typed lines into the calls, clicks and key presses that
// a person's mouse and keyboard would make, and prints what the screen shows.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using UnityEngine.Video;

public static class Commands
{
    /// <summary>Does one command line, then runs a frame; a line it cannot do prints why.</summary>
    public static void Run(string line, TextWriter output)
    {
        string[] words = line.Trim().Split(' ', 3, StringSplitOptions.RemoveEmptyEntries);
        string rest = line.Trim().Length > words[0].Length ? line.Trim().Substring(words[0].Length).Trim() : "";
        int frames = 1;
        try
        {
            switch (words[0])
            {
                case "show":
                    foreach (GameObject root in EngineHost.Roots)
                    {
                        Show(root, 0, output);
                    }
                    break;
                case "call":
                    Call(Find(words[1]), words[2].Split(' ', 2)[0], words[2].Contains(' ') ? words[2].Split(' ', 2)[1] : null, output);
                    break;
                case "click":
                    Click(Find(rest));
                    break;
                case "type":
                    TMP_InputField field = Find(words[1]).GetComponent<TMP_InputField>() ?? throw new InvalidOperationException(words[1] + " has no input field");
                    field.Select();
                    field.text = words.Length > 2 ? words[2] : "";
                    break;
                case "key":
                    Input.PressKey(Enum.Parse<KeyCode>(rest, true));
                    break;
                case "mouse":
                    Input.mousePosition = new Vector3(float.Parse(words[1], CultureInfo.InvariantCulture), float.Parse(words[2], CultureInfo.InvariantCulture), 0);
                    break;
                case "release":
                    Input.ReleaseMouseButton(0);
                    break;
                case "frames":
                    frames = int.Parse(rest);
                    break;
                default:
                    output.WriteLine("Unknown command: " + words[0]);
                    return;
            }
        }
        catch (Exception e)
        {
            output.WriteLine("Cannot do '" + line.Trim() + "': " + (e is TargetInvocationException ? e.InnerException : e).Message);
            if (e is TargetInvocationException)
            {
                output.WriteLine(e.InnerException.StackTrace);
            }
        }
        for (int i = 0; i < frames; i++)
        {
            EngineHost.RunFrame();
        }
    }

    /// <summary>
    /// An object by name, or by a path of names and child indexes such as PickCustomCardUI/Container/2.
    /// The first name is looked for in the whole scene, active objects first.
    /// </summary>
    public static GameObject Find(string path)
    {
        string[] parts = path.Split('/');
        List<GameObject> all = EngineHost.Roots.SelectMany(r => Descendants(r.transform)).Select(t => t.gameObject).ToList();
        GameObject found = all.FirstOrDefault(o => o.name == parts[0] && o.activeInHierarchy) ?? all.FirstOrDefault(o => o.name == parts[0]);
        foreach (string part in parts.Skip(1))
        {
            if (found == null)
            {
                break;
            }
            Transform parent = found.transform;
            found = int.TryParse(part, out int index)
                ? (index < parent.childCount ? parent.GetChild(index).gameObject : null)
                : Descendants(parent).Skip(1).Select(t => t.gameObject).FirstOrDefault(o => o.name == part);
        }
        return found ?? throw new InvalidOperationException("no object " + path);
    }

    static IEnumerable<Transform> Descendants(Transform transform)
    {
        yield return transform;
        for (int i = 0; i < transform.childCount; i++)
        {
            foreach (Transform child in Descendants(transform.GetChild(i)))
            {
                yield return child;
            }
        }
    }

    /// <summary>What a button wired to that public method does: the first component that has it, else the object itself.</summary>
    static void Call(GameObject target, string methodName, string argument, TextWriter output)
    {
        foreach (object receiver in target.GetComponents<Component>().Cast<object>().Append(target))
        {
            MethodInfo method = receiver.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public)
                .Where(m => m.Name == methodName && Fits(m, argument))
                .OrderBy(m => m.GetParameters().Length).FirstOrDefault();
            if (method == null)
            {
                continue;
            }
            ParameterInfo[] parameters = method.GetParameters();
            object[] values = parameters.Select((p, i) => i == 0 && argument != null ? Convert.ChangeType(argument, p.ParameterType, CultureInfo.InvariantCulture) : p.HasDefaultValue ? p.DefaultValue : null).ToArray();
            object result = method.Invoke(receiver, values);
            if (method.ReturnType != typeof(void))
            {
                output.WriteLine(result == null ? "null" : result.ToString());
            }
            return;
        }
        throw new InvalidOperationException(target.name + " has no public method " + methodName + (argument == null ? "" : " taking '" + argument + "'"));
    }

    static bool Fits(MethodInfo method, string argument)
    {
        ParameterInfo[] parameters = method.GetParameters();
        if (argument == null)
        {
            return parameters.All(p => p.HasDefaultValue);
        }
        return parameters.Length > 0 && (parameters[0].ParameterType.IsPrimitive || parameters[0].ParameterType == typeof(string)) && parameters.Skip(1).All(p => p.HasDefaultValue);
    }

    static void Click(GameObject target)
    {
        IPointerClickHandler[] handlers = target.GetComponents<Component>().OfType<IPointerClickHandler>().ToArray();
        if (handlers.Length == 0)
        {
            throw new InvalidOperationException(target.name + " takes no clicks");
        }
        foreach (IPointerClickHandler handler in handlers)
        {
            handler.OnPointerClick(new PointerEventData(EventSystem.current));
        }
    }

    /// <summary>Prints an active object and what it shows, then its active children, indented.</summary>
    static void Show(GameObject gameObject, int depth, TextWriter output)
    {
        if (!gameObject.activeInHierarchy)
        {
            return;
        }
        List<string> shown = new List<string>();
        foreach (Component component in gameObject.GetComponents<Component>())
        {
            switch (component)
            {
                case TMP_Text text:
                    shown.Add("\"" + text.text + "\" font " + (text.font == null ? "none" : text.font.name) + " colour #" + ColorUtility.ToHtmlStringRGBA(text.color) + " size " + text.fontSize);
                    break;
                case TMP_InputField field:
                    shown.Add("field \"" + field.text + "\"");
                    break;
                case Image image:
                    shown.Add("image " + (image.sprite == null ? "none" : image.sprite.name) + (image.color == Color.white ? "" : " colour #" + ColorUtility.ToHtmlStringRGBA(image.color)));
                    break;
                case Button button:
                    shown.Add("button" + (button.interactable ? "" : " (disabled)") + (button.spriteState.highlightedSprite == null ? "" : " hover " + button.spriteState.highlightedSprite.name) + (button.spriteState.pressedSprite == null ? "" : " pressed " + button.spriteState.pressedSprite.name));
                    break;
                case Toggle toggle:
                    shown.Add("toggle " + (toggle.isOn ? "on" : "off"));
                    break;
                case VideoPlayer video:
                    shown.Add("video " + video.url + (video.isLooping ? " (loop)" : "") + (video.isPrepared ? " prepared" : ""));
                    break;
                case _2DC_ShaderLerpDemo demo when demo.mat != null:
                    shown.Add("material " + demo.mat.name + " " + demo.variable + " " + demo.mat.GetFloat(demo.variable).ToString("0.###", CultureInfo.InvariantCulture));
                    break;
                case AudioSource source when source.isPlaying:
                    shown.Add((source.loop ? "music " : "sound ") + source.clip.name);
                    break;
            }
        }
        output.WriteLine(new string(' ', depth * 2) + gameObject.name + (shown.Count > 0 ? ": " + string.Join("; ", shown) : ""));
        for (int i = 0; i < gameObject.transform.childCount; i++)
        {
            Show(gameObject.transform.GetChild(i).gameObject, depth + 1, output);
        }
    }
}
