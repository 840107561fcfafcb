// Stand-in for the Unity player (the program's start): loads the scene stand-in, runs frames of
// 1/30 s, and reads typed lines in place of taps and the native side's messages:
// click PATH, wait SECONDS, send METHOD JSON, call OBJECT METHOD, show.
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public static class Player
{
    /// <summary>
    /// Each frame advances by exactly 1/30 s, where Unity's player uses each frame's measured real
    /// time.
    /// </summary>
    private const float FrameTime = 1f / 30;

    public static void Main()
    {
        Scene.Load();
        Engine.Frame(FrameTime);
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            line = line.Trim();
            if (line.Length == 0 || line.StartsWith("#"))
                continue;
            Console.WriteLine("> " + line);
            try
            {
                Run(line.Split(' ', 3, StringSplitOptions.RemoveEmptyEntries));
            }
            catch (Exception e)
            {
                Console.WriteLine("error: " + e.Message);
            }
        }
    }

    private static void Run(string[] words)
    {
        switch (words[0])
        {
            case "click":
                Click(words[1]);
                break;
            case "wait":
                for (float t = 0; t < float.Parse(words[1], CultureInfo.InvariantCulture); t += FrameTime)
                    Engine.Frame(FrameTime);
                break;
            case "send":
                // As the Android side's UnitySendMessage delivers it.
                UnityAdsAndAdmob._ins.gameObject.SendMessage(words[1], words.Length > 2 ? words[2] : "{}");
                break;
            case "call":
                Call(words[1], words[2]);
                break;
            case "show":
                Show();
                break;
            default:
                Console.WriteLine("commands: click PATH, wait SECONDS, send METHOD JSON, call OBJECT METHOD, show");
                break;
        }
    }

    private static void Click(string path)
    {
        GameObject target = GameObject.Find(path);
        Button button = target?.GetComponent<Button>();
        // Unity's event system would silently ignore a tap on a missing, hidden or unusable
        // button; here each case prints its reason and no frame passes.
        if (button == null)
            Console.WriteLine("no button at " + path);
        else if (!target.activeInHierarchy)
            Console.WriteLine(path + " is not shown");
        else if (!button.interactable)
            Console.WriteLine(path + " can't be used now");
        else
        {
            // A tap takes a frame.
            button.onClick.Invoke();
            Engine.Frame(FrameTime);
        }
    }

    private static void Call(string objectName, string methodName)
    {
        BaseView panel = GameObject.Find(objectName)?.GetComponent<BaseView>();
        MethodInfo method = panel?.GetType().GetMethod(methodName, Type.EmptyTypes);
        if (method == null)
        {
            Console.WriteLine("no public method " + methodName + " on " + objectName);
            return;
        }
        object result = method.Invoke(panel, BindingFlags.DoNotWrapExceptions, null, null, null);
        if (method.ReturnType != typeof(void))
            Console.WriteLine(result);
    }

    private static void Show()
    {
        PanelManager pm = PanelManager.instance;
        Console.WriteLine("panels: " + string.Join(" > ", pm.panelStack.Reverse().Select(p => p.name))
            + "; music bar " + (pm.uIMusic.gameObject.activeSelf ? "shown" : "hidden"));
        foreach (FieldInfo field in typeof(mGameData).GetFields())
        {
            object value = field.GetValue(null);
            Console.WriteLine("  " + field.Name + " = " + (value is int[] counts ? string.Join(", ", counts) : value));
        }
        foreach (GameObject o in GameObject.All(GameObject.roots.ToList()))
            if (o.activeInHierarchy && o.GetComponent<Text>() is Text text)
                Console.WriteLine("  " + PathOf(o.transform) + ": " + text.text);
    }

    private static string PathOf(Transform t)
    {
        return t.parent == null ? t.gameObject.name : PathOf(t.parent) + "/" + t.gameObject.name;
    }
}
