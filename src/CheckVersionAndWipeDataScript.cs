using UnityEngine;
using System.IO;

/// <summary>
/// Deletes all PlayerPrefs and every file and folder under the persistent data path, unless this
/// version's marker file already exists.
/// </summary>
public class CheckVersionAndWipeDataScript : MonoBehaviour {
	public string _versionNumber;

	// Use this for initialization
	void Start () {
		string dirPath = string.Format ("{0}/", Application.persistentDataPath);
		string versionLocalized = string.Format ("{0}Version_{1}.txt", dirPath, _versionNumber);

		if (File.Exists (versionLocalized))
			return;

		PlayerPrefs.DeleteAll ();

		string[] txtFiles = Directory.GetFiles (dirPath);
		string[] txtDirs = Directory.GetDirectories (dirPath);

		foreach (string toDelFiles in txtFiles) {
			File.Delete(toDelFiles);
		}
		foreach (string toDelDir in txtDirs) {
			Directory.Delete(toDelDir, true);
		}
		// Writes the marker so the wipe runs once per version.
		File.CreateText (versionLocalized).Close ();

		// Reapplies volumes now that the stored prefs are gone.
		SoundManager.VolumeChanged ();
	}
}
