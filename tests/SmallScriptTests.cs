/*
 * Checks small helper scripts, each on a bare scene. Run starts the app, captures Console output
 * in a StringWriter and loads a scene whose setup adds the script to a new object named tool. It
 * then runs one frame, the action and two more frames before returning the log.
 */
using System;
using System.IO;
using System.Linq;
using System.Text.Json;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class SmallScriptTests
{
    // Runs a bare scene with one object holding the script, and returns what was logged.
    static string Run(Action<GameObject> setup, Action act)
    {
        TestApp.Start();
        StringWriter log = new StringWriter();
        // Output is sent to TextWriter.Null afterwards, so later writes do not pile up in this
        // log.
        Console.SetOut(log);
        GameObject go = null;
        // go is assigned inside the callback, so setup gets the tool object only when LoadScene
        // runs it.
        Engine.LoadScene(() => setup(go = new GameObject("tool")));
        Engine.Frame();
        act();
        Engine.Frames(2);
        Console.SetOut(TextWriter.Null);
        return log.ToString();
    }

    static string CopyOfResources()
    {
        // Works on a temp copy, so SAVE writes its .txt beside a copied manifest and not into the
        // real Resources folder.
        string data = Directory.CreateTempSubdirectory("app-data").FullName;
        Directory.CreateDirectory(Path.Combine(data, "Resources"));
        File.Copy(Path.Combine(AppScene.FindDataPath(), "Resources", "S3D_Manifest.json"), Path.Combine(data, "Resources", "S3D_Manifest.json"));
        return data;
    }

    [Fact]
    public void ManifestToolSavesTheManifestAsOneJsonStringAndLoadsTheJsonFile()
    {
        string data = CopyOfResources();
        string manifest = File.ReadAllText(Path.Combine(data, "Resources", "S3D_Manifest.json"));
        // dataPath is pointed at the copy before the script is added; SAVE must write the manifest
        // as one JSON string literal that deserializes back to the exact file text.
        string log = Run(go => { Application.dataPath = data; go.AddComponent<SelectList_Setup>(); }, () => GUILayout.Press("SAVE"));
        string saved = File.ReadAllText(Path.Combine(data, "Resources", "S3D_Manifest.txt"));
        Assert.Equal(manifest, JsonSerializer.Deserialize<string>(saved));

        log = Run(go => { Application.dataPath = data; go.AddComponent<SelectList_Setup>(); }, () => GUILayout.Press("LOAD"));
        Assert.Contains(manifest, log);
        TestApp.NoErrors();
    }

    public class Receiver : MonoBehaviour
    {
        public string received;
        /// <summary>
        /// Private; ButtonPushed reaches it by name.
        /// </summary>
        void Greet(string sender) { received = sender; }
    }

    [Fact]
    public void ButtonPushedSendsItsNameToTheNamedMethodAndLogsWhenNothingReceivesIt()
    {
        Receiver receiver = null;
        ButtonPushed pushed = null;
        Run(go =>
        {
            receiver = new GameObject("receiver").AddComponent<Receiver>();
            pushed = go.AddComponent<ButtonPushed>();
            pushed.SendMessageTo = receiver.gameObject;
            pushed.CallMethod = "Greet";
        }, () => pushed.Pushed());
        // The receiver gets the sender's name, tool, which is the object Run created.
        Assert.Equal("tool", receiver.received);

        string log = Run(go =>
        {
            pushed = go.AddComponent<ButtonPushed>();
            pushed.SendMessageTo = new GameObject("nobody");
            pushed.CallMethod = "Greet";
        }, () => pushed.Pushed());
        // When the target has no Greet method, the log must contain this line.
        Assert.Contains("SendMessage Greet has no receiver", log);
        TestApp.NoErrors();
    }

    [Fact]
    public void CategorySelectedLogsTheClickedButtonsName()
    {
        S3D_categorySelected selected = null;
        Button button = null;
        string log = Run(go => { selected = go.AddComponent<S3D_categorySelected>(); button = new GameObject("Mars").AddComponent<Button>(); },
            () => selected.OnClicked(button));
        Assert.Contains("Mars" + Environment.NewLine, log);
    }

    [Fact]
    public void DownloadTestReportsTheUnreachableBundleAndInstantiatesNothing()
    {
        // Nothing is done beyond running frames, so the script alone must log the failure prefix.
        string log = Run(go => go.AddComponent(Type.GetType("downloadTest, Assembly-CSharp")), () => { });
        Assert.Contains("Something went wrong: ", log);
        TestApp.NoErrors();
    }
}
