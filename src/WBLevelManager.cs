/*
 * Holds shared level state (level number, custom flag, Z bounds) in one instance, created on first
 * read of Instance.
 */
using UnityEngine;

public class WBLevelManager
{
	private static WBLevelManager _instance;
	
	private WBLevelManager ()
	{	
	}
	
	public bool IsCurrentLevelCustom {
		get;
		set;
	}
	
	public int CurrentLevel {
		get;
		set;
	}

	public int ZMax { get; set; }

	public int ZMin { get; set; }

	public static WBLevelManager Instance {
		get {
			// The private constructor makes this the only place an instance is created.
			if (_instance == null) {
				_instance = new WBLevelManager ();
			}
			
			return _instance;
		}
	
	
	}
}
