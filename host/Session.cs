using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Does the engine's part: builds the scenes, runs the player loop, and turns typed commands into taps,
/// game time and application messages.
/// </summary>
public class Session
{
    public bool ended;

    /// <summary>Starts the game as a new launch: the game clock starts at zero, the save file is read again, the Loading scene loads Main.</summary>
    public static Session Start()
    {
        Time.time = 0;
        Time.frameCount = 0;
        PlayerPrefs.Reload();
        SceneManager.Register("Loading", LoadingScene.Build);
        SceneManager.Register("Main", MainScene.Build);
        SceneManager.LoadScene("Loading");
        while (SceneManager.loadedScene != "Main")
            EngineLoop.Frame();
        EngineLoop.Frame();
        return new Session();
    }

    /// <summary>Runs one command and returns what it printed.</summary>
    public string Run(string line)
    {
        TextWriter console = Console.Out;
        StringWriter output = new StringWriter();
        Console.SetOut(output);
        try { Execute(line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries)); }
        finally { Console.SetOut(console); }
        console.Write(output.ToString());
        return output.ToString();
    }

    void Execute(string[] words)
    {
        if (words.Length == 0) return;
        switch (words[0])
        {
            case "tap" when words.Length >= 3:
                Tap(words[1], words[2], words.Length > 3 ? string.Join(" ", words.Skip(3)) : null);
                EngineLoop.Frame();
                break;
            case "wait" when words.Length == 2:
                EngineLoop.RunFor(float.Parse(words[1], System.Globalization.CultureInfo.InvariantCulture));
                break;
            case "show":
                Show(words.Length > 1 ? words[1] : null);
                break;
            case "pause":
            case "resume":
                EngineLoop.SendPause(words[0] == "pause");
                EngineLoop.Frame();
                break;
            case "quit":
                EngineLoop.Quit();
                ended = true;
                break;
            default:
                Console.WriteLine("commands: tap BUTTON METHOD [ARG] | wait SECONDS | show [OBJECT] | pause | resume | quit");
                break;
        }
    }

    static GameObject Find(string name) =>
        EngineLoop.SceneObjects.FirstOrDefault(g => g.name == name && g.activeInHierarchy);

    /// <summary>
    /// What a player's finger does, and no more: a click on a scene button calls the handlers the scene wired
    /// to the named active object, if its button takes clicks; a touch on an active object with a collider
    /// sends the engine's OnMouseDown to its scripts. Anything else is no button and takes no tap.
    /// </summary>
    void Tap(string objectName, string method, string arg)
    {
        GameObject target = Find(objectName);
        if (target == null)
        {
            Console.WriteLine(objectName + " is not on the screen");
            return;
        }
        if (method == "OnMouseDown" && target.GetComponent<Collider2D>() != null)
        {
            foreach (MonoBehaviour script in target.GetComponents<MonoBehaviour>())
                EngineLoop.Call(script, method);
            return;
        }
        Click[] clicks = target.GetComponents<Click>();
        if (clicks.Length == 0)
        {
            Console.WriteLine(objectName + " is no button");
            return;
        }
        Button button = target.GetComponent<Button>();
        if (button != null && !button.interactable)
        {
            Console.WriteLine(objectName + " is not interactable");
            return;
        }
        if (!clicks.Any(c => c.handler == method && (arg == null || arg == c.argument)))
        {
            Console.WriteLine(objectName + " has no handler " + method);
            return;
        }
        // A click that passes nothing holds an empty argument, as the scene file keeps it.
        foreach (Click click in clicks)
            Call(click.script, click.handler, click.argument == "" ? null : click.argument);
    }

    /// <summary>Calls the script's public handler that takes the argument, if it has one; an exception it throws is printed.</summary>
    static void Call(MonoBehaviour script, string method, string arg)
    {
        MethodInfo handler = script.GetType().GetMethods(BindingFlags.Public | BindingFlags.Instance)
            .FirstOrDefault(m => m.Name == method && m.GetParameters().Length == (arg == null ? 0 : 1));
        if (handler == null) return;
        object[] args = arg == null ? new object[0] : new[] { ParseArgument(arg, handler.GetParameters()[0].ParameterType) };
        try { handler.Invoke(script, args); }
        catch (TargetInvocationException e) { Console.Error.WriteLine(e.InnerException); }
    }

    static object ParseArgument(string arg, Type type) =>
        type.IsEnum ? Enum.Parse(type, arg) : Convert.ChangeType(arg, type, System.Globalization.CultureInfo.InvariantCulture);

    /// <summary>Prints the text of every active Text under the named object, or on the whole screen.</summary>
    static void Show(string objectName)
    {
        GameObject[] roots = objectName == null
            ? EngineLoop.SceneObjects.Where(g => g.transform.parent == null).ToArray()
            : new[] { Find(objectName) }.Where(g => g != null).ToArray();
        foreach (Text text in roots.SelectMany(r => r.GetComponentsInChildren<Text>()))
        {
            string plain = Regex.Replace(text.text, "<[^>]*>", "");
            if (plain.Trim() != "")
                Console.WriteLine(text.name + ": " + plain.Replace("\n", " / "));
        }
    }
}
