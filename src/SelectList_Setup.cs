/*
 * Reads and writes the spacecraft manifest under the project's Resources folder, using two debug
 * buttons drawn with the immediate-mode GUI.
 */
using UnityEngine;
using System.Collections.Generic;
using System.IO;
using Pathfinding.Serialization.JsonFx;

public class SelectList_Setup : MonoBehaviour 
{
	private string PATH;
	private string myData;

	private string manifest = "S3D_Manifest";

    public Spacecraft_listitems spacecraft_listitems = new Spacecraft_listitems();

	// Use this for initialization
	void Start () 
	{
		TextAsset jsonA = (TextAsset)Resources.Load( 
			"S3D_Manifest", typeof(TextAsset) );
		
		// File paths for saving and loading are built on this folder.
		PATH = Application.dataPath +"/Resources/";


	}

	
	void OnGUI() 
	{
		// GUILayout.Button returns true only during the GUI event of the click, so each press runs
		// the action once.
		if (GUILayout.Button("LOAD"))
		{
			LoadAndDeserialize();
		}

		if (GUILayout.Button("SAVE"))
		{
			SerializeAndSave();
		}		
	}
	
	
	
  private void SerializeAndSave()
	{
    TextAsset jsonA = (TextAsset)Resources.Load( 
      "S3D_Manifest", typeof(TextAsset) );

    // The manifest's whole text is serialized as one JSON string value rather than parsed into
    // objects. It is written to S3D_Manifest.txt, creating the folder first if needed.
    string JSON_DATA= JsonWriter.Serialize(jsonA.ToString());
    
    Debug.Log( JSON_DATA );	

		if (!Directory.Exists(PATH))
		{
			Directory.CreateDirectory(PATH);    
		}
    StreamWriter writer = new StreamWriter(PATH+manifest+".txt");
		writer.Write(JSON_DATA);
		writer.Close();
	}
	
	private void LoadAndDeserialize()
	{
    // Reads S3D_Manifest.json, not the .txt that saving writes. StreamReader throws if the file
    // does not exist.
    StreamReader reader = new StreamReader(PATH+manifest+".json");
		string myString = reader.ReadToEnd();
		reader.Close();

    Debug.Log(myString);
	}

}

public class Spacecraft_listitem
{
  public string name;
}

/// <summary>
/// Wrapper holding the list of spacecraft entries, each carrying only a name.
/// </summary>
public class Spacecraft_listitems
{
  public List<Spacecraft_listitem> spacecraft_listitems = new List<Spacecraft_listitem>();
}
