/*
 * Editor-side level picker and level file store. Choosing a level sets the static CurrentLevel,
 * which outlives the scene change, and opens WBEditorScene. LoadLevel then reads
 * persistentDataPath/lvl_{CurrentLevel}.xml, seeding it from Resources the first time, and hands
 * the tree to GUIScript.ReAttach. SaveLevel writes back to the same file, while ResetLevel reloads
 * the custom seed without touching disk.
 */
using UnityEngine;
using System.IO;
using System.Xml.Serialization;

public class LoadSceneEditor : MonoBehaviour {
	/// <summary>
	/// Kept apart from LoadScenePlay.CurrentLevel; each class has its own static.
	/// </summary>
	public static string CurrentLevel 
	{
		get {
			return _currentLevel;
		}
		set {
			_currentLevel = value;
		}
	}
	static string _currentLevel = "1";

	public void OnGUI() 
	{
		GUILayout.BeginArea(new Rect(0, 0, Screen.width, Screen.height));
		GUILayout.BeginVertical();
		
		GUILayout.BeginHorizontal();
		
		// Columns open at 0, 15, 30 and 45 and close at 14, 29, 44 and 59, giving four columns of
		// fifteen numbered levels.
		for (int i =0; i<60; i++) {
			if (i % 15 == 0) {
				GUILayout.BeginVertical();
			}

			if (GUILayout.Button(string.Format ("Change Level To : {0}",i+1)))
			{
				// Stored one-based: the first button gives "1", so the file becomes lvl_1.xml.
				CurrentLevel = (i+1).ToString();
				Application.LoadLevel ("WBEditorScene");
			}

			if ( i % 15 == 14) {
				GUILayout.EndVertical();
			} 
		}

		GUILayout.EndHorizontal();
		
		GUILayout.BeginHorizontal();

		// Ten custom slots in columns of three; the fourth column holds only slot 10, closed after it.
		for (int i =0; i<10; i++) {
			if (i % 3 == 0) {
				GUILayout.BeginVertical();
			}
			
			if (GUILayout.Button(string.Format ("Change Level To : custom_{0}",i+1)))
			{
				CurrentLevel = "custom_" + (i+1).ToString();
				Application.LoadLevel ("WBEditorScene");
			}

			if (i % 3 == 2 || i == 9) {
				GUILayout.EndVertical();
			} 
		}

		GUILayout.EndHorizontal();

		GUILayout.EndVertical();
		GUILayout.EndArea();
		
		if (GUI.Button(new Rect(Screen.width - 150, Screen.height - 50, 150, 50), "Back")) 
		{
			Application.LoadLevel ("WBPlayOrEditScene");
		}
	}

	void Start () {
	}
	
	void Update () {
	}

	public static void LoadLevel() {

		string destinationFilePath = string.Format("{0}/lvl_{1}.xml", Application.persistentDataPath, CurrentLevel);
		// The first load of a level copies its resource into persistentDataPath and later loads
		// read that copy, so edits saved there take precedence over the resource.
		if (! File.Exists (destinationFilePath)) {
			TextAsset xmlLvl = null;

			// All custom levels start from the same seed resource.
			if (CurrentLevel.StartsWith("custom"))
				xmlLvl = (TextAsset) Resources.Load("Levels/lvl_custom_seed", typeof(TextAsset));
			else
				xmlLvl = (TextAsset) Resources.Load(string.Format("Levels/lvl_{0}",CurrentLevel), typeof(TextAsset));

			if (xmlLvl != null) {
				StreamWriter writer = File.CreateText(destinationFilePath);
				writer.Write (xmlLvl.text);
				writer.Close();
			} else {
				// No file is written in this case, so the File.OpenText call below throws for a
				// level with neither a saved file nor a resource.
				Debug.LogError("Can't load lvl " + CurrentLevel + " !");
			}
		}

		StreamReader reader = File.OpenText(destinationFilePath);

		if (reader != null) {
			XmlSerializer deSerializer = new XmlSerializer(typeof(WBDataRoot));
			WBDataRoot dataroot = (WBDataRoot)deSerializer.Deserialize(reader);
			GUIScript.ReAttach (dataroot.WBTree);
		}

		reader.Close();

	}

	public static void ResetLevel() {
		TextAsset xmlLvl = null;
	
		// Uses the seed whatever CurrentLevel is, and leaves the saved file unchanged until
		// SaveLevel runs.
		xmlLvl = (TextAsset) Resources.Load("Levels/lvl_custom_seed", typeof(TextAsset));
		StringReader reader = new StringReader(xmlLvl.text);

		if (reader != null) {
			XmlSerializer deSerializer = new XmlSerializer(typeof(WBDataRoot));
			WBDataRoot dataroot = (WBDataRoot)deSerializer.Deserialize(reader);
			GUIScript.ReAttach (dataroot.WBTree);
		}
		
		reader.Close();
		
	}


	public static void SaveLevel(WBDataRoot dataroot) {
		string destinationFilePath = string.Format("{0}/lvl_{1}.xml", Application.persistentDataPath, _currentLevel);
		
		// CreateText overwrites any existing file, replacing the level that LoadLevel would read
		// next.
		StreamWriter writer = File.CreateText(destinationFilePath);
		Debug.Log ("Path:" + destinationFilePath);

		if (writer != null) {
			XmlSerializer serializer = new XmlSerializer(typeof(WBDataRoot));
			serializer.Serialize(writer, dataroot);	
		}
		
		writer.Close();
	}
}
