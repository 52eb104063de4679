using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The start: loads the app's scene on the engine stand-in, runs the frames until the start has
/// settled (Awake, Start, the manifest, the first layout) and prints the home screen's category
/// list.
/// </summary>
public static class Program
{
    public static int Main(string[] args)
    {
        TextWriter console = Console.Out;
        string work = Path.Combine(Path.GetTempPath(), "app-example");
        if (!args.Contains("--log")) Console.SetOut(TextWriter.Null);
        AppScene.Load(AppScene.FindDataPath(), work);
        Engine.Frames(5);
        GameObject.Find("btn_selectspacecraft").GetComponent<Button>().Press();
        Engine.Frames(2);
        Console.SetOut(console);

        Transform list = GameObject.Find("spacecraft_list").transform;
        Console.WriteLine("Select Spacecraft, " + list.childCount + " categories:");
        foreach (Transform item in list)
            Console.WriteLine("  " + item.Find("title").GetComponent<Text>().text + " - " + item.Find("description").GetComponent<Text>().text);
        foreach (Exception e in Engine.Errors) Console.WriteLine("error: " + e.Message);
        return Engine.Errors.Count == 0 ? 0 : 1;
    }
}
