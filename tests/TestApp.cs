using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the app as the example does: a fresh scene with a temporary persistent folder, the
/// first frames run. The engine is one per process, so tests run one at a time.
/// </summary>
public static class TestApp
{
    public static string Persistent { get; private set; }

    public static S3D_buildlist Start(string persistent = null)
    {
        Console.SetOut(TextWriter.Null);
        Persistent = persistent ?? Directory.CreateTempSubdirectory("app-test").FullName;
        S3D_buildlist brain = AppScene.Load(AppScene.FindDataPath(), Persistent);
        Engine.Frames(5);
        return brain;
    }

    public static void Tap(string name)
    {
        GameObject.Find(name).GetComponent<Button>().Press();
        Engine.Frames(2);
    }

    public static string TextOf(Transform item, string path)
    {
        return item.Find(path).GetComponent<Text>().text;
    }

    public static void NoErrors()
    {
        Assert.Empty(Engine.Errors);
    }
}
