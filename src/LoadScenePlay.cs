/*
 * Play-side level picker and level storage. Picking a level sets the static CurrentLevel and
 * WBLevelManager's fields, then opens WBPlayScene. LoadLevel resolves the level's XML and
 * deserializes a WBDataRoot, then publishes its Z bounds and load time ratio. It attaches the tree
 * through GUIScript.ReAttach and snapshots it to lvl_temporary.xml for LoadTempLevel. Custom
 * levels live in the active profile's directory, numbered levels at the root of
 * persistentDataPath, and NextLevel advances CurrentLevel with wrap-around.
 */
using UnityEngine;
using System.IO;
using System.Xml.Serialization;
using System.Xml.Schema;
using System.Text;

public class LoadScenePlay : MonoBehaviour {
	public static string CurrentLevel 
	{
		get {
			return _currentLevel;
		}
		set {
			_currentLevel = value;
			
		}
	}

	/// <summary>
	/// ZMax and ZMin both stay −1 until LoadLevel has read a level.
	/// </summary>
	public static int ZMax {
		get {
			return _zMax;
		}
	}

	
	public static int ZMin {
		get {
			return _zMin;
		}
	}

	public static string LoadTimeRatio {
		get {
			return _loadTimeRatio;
		}

	}

	/// <summary>
	/// Separate from LoadSceneEditor.CurrentLevel, and static, so it survives the scene change the
	/// buttons trigger.
	/// </summary>
	static string _currentLevel = "50";

	static int _zMax = -1;
	static int _zMin = -1;

	static string _loadTimeRatio = "0";

	public void OnGUI() 
	{
		GUILayout.BeginArea(new Rect(0, 0, Screen.width, Screen.height));
		GUILayout.BeginVertical();
		
		GUILayout.BeginHorizontal();
		
		for (int i =0; i<60; i++) {
			if (i % 15 == 0) {
				GUILayout.BeginVertical();
			}

			if (GUILayout.Button(string.Format ("Change Level To : {0}",i+1)))
			{
				CurrentLevel = (i+1).ToString();
				WBLevelManager.Instance.IsCurrentLevelCustom = false;
				// The manager index is zero-based while CurrentLevel is one-based: button 7 sets 6
				// and "7".
				WBLevelManager.Instance.CurrentLevel = i;
				Application.LoadLevel ("WBPlayScene");
			}	
			
			if ( i % 15 == 14) {
				GUILayout.EndVertical();
			} 
		}
		
		GUILayout.EndHorizontal();
		
		GUILayout.BeginHorizontal();
		
		for (int i =0; i<10; i++) {
			if (i % 3 == 0) {
				GUILayout.BeginVertical();
			}
			
			if (GUILayout.Button(string.Format ("Change Level To : custom_{0}",i+1)))
			{
				CurrentLevel = "custom_" + (i+1).ToString();
				WBLevelManager.Instance.IsCurrentLevelCustom = true;
				// Custom slots reuse the same zero-based index range and are told apart by
				// IsCurrentLevelCustom.
				WBLevelManager.Instance.CurrentLevel = i;
				Application.LoadLevel ("WBPlayScene");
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
		StreamReader reader = null;

		string destinationFilePath = string.Format("{0}/lvl_{1}.xml", Application.persistentDataPath, CurrentLevel);
		if (CurrentLevel.StartsWith("custom"))  {
			// Example: "custom_2" with profile id 5 resolves to
			// persistentDataPath/profileDirectory_5/lvl_custom_2.xml.
			destinationFilePath = string.Format("{0}/profileDirectory_{2}/lvl_{1}.xml", Application.persistentDataPath, CurrentLevel, WBProfileManager.Instance.ActiveProfile.ProfileId);
		}
		Debug.Log ("Path Load" + destinationFilePath);
		if (! File.Exists (destinationFilePath)) {
			TextAsset xmlLvl = null;

			// A missing custom level is read from the seed in memory and nothing is written, so
			// its file only appears once SaveLevel runs.
			if (CurrentLevel.StartsWith("custom"))  {
				xmlLvl = (TextAsset) Resources.Load("Levels/lvl_custom_seed", typeof(TextAsset));
				byte[] byteArray = Encoding.ASCII.GetBytes(xmlLvl.text);
				reader = new StreamReader(new MemoryStream(byteArray));
			}	else {
				xmlLvl = (TextAsset) Resources.Load(string.Format("Levels/lvl_{0}",CurrentLevel), typeof(TextAsset));
				if (xmlLvl != null) {
					// Numbered levels are copied to disk on first load and read from that copy
					// afterwards.
					StreamWriter writer = File.CreateText(destinationFilePath);
					writer.Write (xmlLvl.text);
					writer.Close();
				} else {
					Debug.LogError("Can't load lvl " + CurrentLevel + " !");
				}
				reader = File.OpenText(destinationFilePath);
			}
		} else {
			reader = File.OpenText(destinationFilePath);
		}

		if (reader != null) {
			XmlSerializer deSerializer = new XmlSerializer(typeof(WBDataRoot));
			WBDataRoot dataroot = (WBDataRoot)deSerializer.Deserialize(reader);
			_zMax = dataroot.ZMax;
			_zMin = dataroot.ZMin;
			_loadTimeRatio = dataroot.loadTimeRatio;
			GUIScript.ReAttach (dataroot.WBTree);
			// Writes the parsed data straight back out, so lvl_temporary.xml holds the level
			// exactly as loaded.
			SaveTempLevel(dataroot);
		}
		
		reader.Close();
		
	}

	/// <summary>
	/// Restores the tree from the last snapshot; ZMax, ZMin and LoadTimeRatio keep the values from
	/// the last LoadLevel.
	/// </summary>
	public static void LoadTempLevel() {
		string destinationFilePath = string.Format("{0}/lvl_temporary.xml", Application.persistentDataPath);
		
		StreamReader reader = File.OpenText(destinationFilePath);
		if (reader != null) {
			XmlSerializer deSerializer = new XmlSerializer(typeof(WBDataRoot));
			WBDataRoot dataroot = (WBDataRoot)deSerializer.Deserialize(reader);
			GUIScript.ReAttach (dataroot.WBTree);
		}
		
		reader.Close();
		
	}

	/// <summary>
	/// Always loads the custom seed, whatever CurrentLevel is; the Z bounds and ratio are not
	/// updated.
	/// </summary>
	public static void ResetLevel() {
		TextAsset xmlLvl = null;
		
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
		string destinationFilePath = string.Empty;

		if (CurrentLevel.StartsWith("custom")) {
			// The number after "custom_" picks the slot. For "custom_3", index 2 gets a fresh
			// status with LevelId 3, replacing any earlier status, before the profile is saved.
			WBProfileManager.Instance.ActiveProfile.CustomLevelsStatus[int.Parse(CurrentLevel.Substring("custom_".Length))-1] = new WBLevelStatus() { LevelId = int.Parse(CurrentLevel.Substring("custom_".Length))};
			WBProfileManager.Instance.SaveProfile();

			destinationFilePath += string.Format("{0}/profileDirectory_{2}/lvl_{1}.xml", Application.persistentDataPath, _currentLevel, WBProfileManager.Instance.ActiveProfile.ProfileId);
		} else {
			destinationFilePath += string.Format("{0}/lvl_{1}.xml", Application.persistentDataPath, _currentLevel);
		}

		Debug.Log ("Path Scene Play" + destinationFilePath);
		
		StreamWriter writer = File.CreateText(destinationFilePath);
		
		if (writer != null) {
			XmlSerializer serializer = new XmlSerializer(typeof(WBDataRoot));
			serializer.Serialize(writer, dataroot);	
		}
		
		writer.Close();
	}

	/// <summary>
	/// Overwrites the single shared snapshot file each time.
	/// </summary>
	public static void SaveTempLevel(WBDataRoot dataroot) {
		string destinationFilePath = string.Format("{0}/lvl_temporary.xml", Application.persistentDataPath);
		
		StreamWriter writer = File.CreateText(destinationFilePath);
		Debug.Log ("Path temp" + destinationFilePath);
		
		if (writer != null) {
			XmlSerializer serializer = new XmlSerializer(typeof(WBDataRoot));
			serializer.Serialize(writer, dataroot);	
		}
		
		writer.Close();
	}

	/// <summary>
	/// Returns false when the series wraps: "60" goes to 61, which is over 60, so CurrentLevel
	/// resets to "1". Custom levels wrap after 12 and fpp levels after 6, each back to 1. Otherwise
	/// it returns true with CurrentLevel advanced by one.
	/// </summary>
	internal static bool NextLevel() {
		if(CurrentLevel.StartsWith("custom")) {
			int customLevel = int.Parse(CurrentLevel.Substring("custom_".Length));
			customLevel++;
			CurrentLevel = "custom_" + customLevel;
			if(customLevel > 12) {
				CurrentLevel = "custom_1";
				return false;
			}
		} else if(CurrentLevel.StartsWith("fpp")) {
			int fppLevel = int.Parse(CurrentLevel.Substring("fpp_".Length));
			fppLevel++;
			CurrentLevel = "fpp_" + fppLevel;
			if(fppLevel > 6) {
				CurrentLevel = "fpp_1";
				return false;
			}
		} else {
			int levelInt = int.Parse(CurrentLevel);
			levelInt++;
			CurrentLevel = string.Empty + levelInt;
			if(levelInt > 60) {
				CurrentLevel = "1";
				return false;
			}
		}
		return true;
	}
}
