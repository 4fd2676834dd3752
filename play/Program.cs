// The start: does the engine's part that Unity's player would, and no more. It builds the scenes
// (Scenes.cs), runs frames, and turns typed commands into touches:
//   tap NAME, down NAME, up NAME   a touch on the active object NAME (tap: down, up and click)
//   pick NAME N, slide NAME V      a dropdown choice, a slider value
//   wait SECONDS                   frames for that long
//   lap                            the player's car crosses the finish line (stands in for physics)
//   show                           every active Text that has text, as name: text
//   quit
// NAME is an object's name or the end of its path (CarsView/btnBack: an object btnBack below one
// named CarsView); NAME#N picks the Nth of several active ones. A # at the start of a line is a
// comment. The first argument, if given, is the PlayerPrefs file.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Object = UnityEngine.Object;

public static class Program
{
    public static void Main(string[] args)
    {
        if (args.Length > 0)
            PlayerPrefs.path = args[0];
        Boot();
        string line;
        while (!Application.quitRequested && (line = Console.ReadLine()) != null)
        {
            if (Console.IsInputRedirected)
                Console.WriteLine("> " + line);
            if (!Command(line))
                break;
        }
    }

    /// <summary>
    /// Loads the garage and runs its first frames: the title menu shows.
    /// </summary>
    public static void Boot()
    {
        Scenes.Register();
        SceneManager.LoadScene("Garage");
        EngineLoop.Run(0.1f);
    }

    /// <summary>
    /// Runs one command; a touch is followed by a tenth of a second of frames. False on quit.
    /// </summary>
    public static bool Command(string line)
    {
        string[] words = line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0 || words[0].StartsWith("#"))
            return true;
        string verb = words[0];
        GameObject target = null;
        if (Array.IndexOf(new[] { "tap", "down", "up", "pick", "slide" }, verb) >= 0)
        {
            target = words.Length > 1 ? Find(words[1]) : null;
            if (target == null)
                return true;
        }
        switch (verb)
        {
            case "tap":
                if (Touch(target, ExecuteEvents.pointerDownHandler))
                {
                    Touch(target, ExecuteEvents.pointerUpHandler);
                    Button button = target.GetComponent<Button>();
                    if (button != null && !(button.isActiveAndEnabled && button.interactable))
                        Console.WriteLine(words[1] + " is not interactable");
                    Touch(target, ExecuteEvents.pointerClickHandler);
                }
                break;
            case "down":
                Touch(target, ExecuteEvents.pointerDownHandler);
                break;
            case "up":
                Touch(target, ExecuteEvents.pointerUpHandler);
                break;
            case "pick":
                target.GetComponent<Dropdown>().value = int.Parse(words[2]);
                break;
            case "slide":
                target.GetComponent<Slider>().value = float.Parse(words[2], CultureInfo.InvariantCulture);
                break;
            case "wait":
                EngineLoop.Run(float.Parse(words[1], CultureInfo.InvariantCulture));
                return true;
            case "lap":
                Lap();
                break;
            case "show":
                foreach (Text text in Object.FindObjectsOfType<Text>())
                    if (text.text != "")
                        Console.WriteLine(text.name + ": " + text.text);
                return true;
            case "quit":
                return false;
            default:
                Console.WriteLine("commands: tap NAME, down NAME, up NAME, pick NAME N, slide NAME V, wait SECONDS, lap, show, quit");
                return true;
        }
        EngineLoop.Run(0.1f);
        return true;
    }

    /// <summary>
    /// A touch reaches an object only through a graphic that takes raycasts.
    /// </summary>
    static bool Touch<T>(GameObject target, ExecuteEvents.EventFunction<T> handler) where T : IEventSystemHandler
    {
        Graphic graphic = target.GetComponent<Graphic>();
        if (graphic == null || !graphic.raycastTarget)
        {
            Console.WriteLine(target.name + " takes no touch");
            return false;
        }
        ExecuteEvents.Execute(target, new PointerEventData(), handler);
        return true;
    }

    /// <summary>
    /// Stands in for the physics: the finish line's trigger meets the player's car.
    /// </summary>
    static void Lap()
    {
        GameObject finishLine = Find("FinishLine");
        if (finishLine == null)
            return;
        Collider car = GameMgr.Instance.gameControll.playerCarControll.GetComponent<Collider>();
        foreach (MonoBehaviour behaviour in finishLine.GetComponents<MonoBehaviour>())
        {
            MethodInfo method = behaviour.GetType().GetMethod("OnTriggerEnter", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (method == null)
                continue;
            try
            {
                method.Invoke(behaviour, new object[] { car });
            }
            catch (TargetInvocationException e)
            {
                EngineLoop.Report(e.InnerException);
            }
        }
    }

    /// <summary>
    /// The active object that NAME names.
    /// </summary>
    public static GameObject Find(string name)
    {
        string[] path = name.Split('/');
        string last = path[path.Length - 1];
        int nth = 0;
        int hash = last.LastIndexOf('#');
        if (hash > 0)
        {
            nth = int.Parse(last.Substring(hash + 1));
            last = last.Substring(0, hash);
        }
        List<GameObject> found = new List<GameObject>();
        foreach (Transform t in Object.FindObjectsOfType<Transform>())
            if (t.name == last && Below(t, path))
                found.Add(t.gameObject);
        if (found.Count == 0 || nth > found.Count)
            Console.WriteLine("no active object " + name);
        else if (found.Count > 1 && nth == 0)
            Console.WriteLine(name + " names " + found.Count + " active objects: add #1 to #" + found.Count);
        else
            return found[Math.Max(nth, 1) - 1];
        return null;
    }

    /// <summary>
    /// Whether the path's earlier names stand, in order, among t's ancestors.
    /// </summary>
    static bool Below(Transform t, string[] path)
    {
        int i = path.Length - 2;
        for (Transform p = t.parent; p != null && i >= 0; p = p.parent)
            if (p.name == path[i])
                i--;
        return i < 0;
    }
}
