// Stand-in for the ScreenshotManager plug-in: the phone's screen capture and photo gallery
// (devices). Nothing is rendered, so the capture is blank; it is written as
// <persistentDataPath>/<album>/<name>.<ext>.
using System.IO;
using UnityEngine;

public static class ScreenshotManager
{
    public static void SaveScreenshot(string fileName, string albumName, string fileType, Rect screenArea)
    {
        string folder = Path.Combine(Application.persistentDataPath, albumName);
        Directory.CreateDirectory(folder);
        File.WriteAllBytes(Path.Combine(folder, fileName + "." + fileType), new Texture2D(Screen.width, Screen.height).EncodeToPNG());
    }
}
