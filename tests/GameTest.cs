using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the game as the player does, on empty saved data, and plays it by taps, frames and the
/// native side's messages. What the stand-ins print is kept in Output.
/// </summary>
public abstract class GameTest
{
    // mGameData as the program starts with it, taken before any test changes it.
    private static readonly Dictionary<FieldInfo, object> startData =
        typeof(mGameData).GetFields().ToDictionary(f => f, f => Copy(f.GetValue(null)));

    private readonly StringWriter output = new StringWriter();

    protected GameTest()
    {
        PlayerPrefs.DeleteAll();
        Console.SetOut(output);
        NewStart();
    }

    protected string Output => output.ToString();

    // The prop counts are an array that the game changes in place.
    private static object Copy(object value) => value is int[] counts ? counts.Clone() : value;

    /// <summary>A new start of the program: fresh game state, the saved data read again.</summary>
    protected static void NewStart()
    {
        foreach (KeyValuePair<FieldInfo, object> field in startData)
            field.Key.SetValue(null, Copy(field.Value));
        Scene.Load();
        Wait(0.1f);
    }

    protected static void Wait(float seconds)
    {
        for (float t = 0; t < seconds; t += 1f / 30)
            Engine.Frame(1f / 30);
    }

    /// <summary>Taps a button the player can use, then lets the click delay pass.</summary>
    protected static void Tap(string path)
    {
        Assert.True(CanTap(path), path + " can't be tapped");
        Find(path).GetComponent<Button>().onClick.Invoke();
        Wait(0.25f);
    }

    protected static bool CanTap(string path) => Shown(path) && Find(path).GetComponent<Button>().interactable;
    protected static bool Shown(string path) => Find(path).activeInHierarchy;
    protected static string TextAt(string path) => Find(path).GetComponent<Text>().text;
    protected static GameObject Find(string path) => GameObject.Find(path);

    protected static void Native(string method, string json) => UnityAdsAndAdmob._ins.gameObject.SendMessage(method, json);

    /// <summary>Starts the furthest level from the menu and waits until it is in battle.</summary>
    protected static void StartLevel()
    {
        Tap("UIMain/BottomBox/StartButton");
        Wait(0.25f);
    }

    protected static PanelManager Panels => PanelManager.instance;
    protected static int BuiltLevel => GameController._instance.mapRoot.levelBuilder.builtLevel;
}
