/*
 * Wipes saved data the first time a given _versionNumber runs: PlayerPrefs, every file and
 * subfolder in the persistent data path.
 */
using UnityEngine;
using System.IO;

public class CheckVersionAndWipeDataScript : MonoBehaviour {
	public string _versionNumber;

	// Use this for initialization
	void Start () {
		string dirPath = string.Format ("{0}/", Application.persistentDataPath);
		string versionFile = string.Format ("{0}Version_{1}.txt", dirPath, _versionNumber);

		if (File.Exists (versionFile))
			return;

		PlayerPrefs.DeleteAll ();

		string[] files = Directory.GetFiles (dirPath);
		string[] dirs = Directory.GetDirectories (dirPath);

		foreach (string file in files) {
			File.Delete(file);
		}
		foreach (string dir in dirs) {
			Directory.Delete(dir, true);
		}
		// The empty marker file makes later runs of the same version return early; volumes are
		// then reapplied.
		File.CreateText (versionFile).Close ();

		SoundManager.VolumeChanged ();
	}
}
