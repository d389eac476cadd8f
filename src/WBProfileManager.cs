/*
 * Lazily created singleton that holds three profile slots and saves each one as an XML file under
 * persistentDataPath. It also records wins and losses for the level now being played. Every read
 * of Instance parses LoadScenePlay.CurrentLevel again, which refreshes the current level id and
 * its custom flag. Saving and status updates act on the slot CurrentProfile names, so that slot
 * must hold a profile. Slots without a file stay null.
 */
using UnityEngine;
using System;
using System.Xml.Serialization;
using System.IO;
using System.Linq;

public class WBProfileManager
{
	private static WBProfileManager _instance;
	
	public WBProfile[] ListOfProfiles { get; set;}
	
	/// <summary>
	/// -1 means no profile is chosen; 0 to 2 index ListOfProfiles.
	/// </summary>
	public int CurrentProfile { get; set; }
	
	public WBProfile ActiveProfile {
		get
		{ 
			// Any negative value gives null, which GetLang relies on.
			if (CurrentProfile >= 0)
			{ 
				return ListOfProfiles[CurrentProfile];
			}
			return null;
		}
	}
	
	
	private int CurrentLevelId {get; set;}
	
	private bool CurrentLevelIsCustom {get; set;}
	
	private WBProfileManager()
	{
		// The array must exist before LoadProfiles fills it.
		ListOfProfiles = new WBProfile[3];
		
		LoadProfiles();
		
		// The last used slot is restored only if its file loaded; otherwise no profile is
		// selected.
		if(PlayerPrefs.HasKey("LastProfile") && ListOfProfiles[PlayerPrefs.GetInt("LastProfile")] != null){
			CurrentProfile = PlayerPrefs.GetInt("LastProfile");
		}
		else{
			CurrentProfile = -1;
		}
	}

	public static WBProfileManager Instance
	{
		get
		{
			if(_instance == null)
			{
				_instance = new WBProfileManager();
			}
		 	// This runs on every access, including the first, so the current level name must parse
		 	// each time Instance is read.
		 	_instance.LoadedLevel(LoadScenePlay.CurrentLevel);
		 	
		 	return _instance; 
		}	
	}
	
	public void SaveProfile()
	{
		// Creates an XmlSerializer.
        XmlSerializer ser = new XmlSerializer(typeof(WBProfile)
                                              );
        // Opens a file and serializes the object into it. 
        StreamWriter sw = new StreamWriter(GetFilePath(CurrentProfile)
                                           );
        // Only the current slot is written; the StreamWriter replaces any earlier file for that
        // slot.
        ser.Serialize(sw, ListOfProfiles[CurrentProfile]);
		
        sw.Close();
	}
	
	/// <summary>
	/// Discover mode marks indices 5 to 11 as not unlockable, and indices j*12+2 to j*12+11 for j =
	/// 1 to 4. Example: j = 1 gives indices 14 to 23. Indices 0 to 4 stay open, and so do the first
	/// two of each later block of twelve (12, 13, 24, 25, 36, 37, 48, 49).
	/// </summary>
	public void ApplyDiscoverMode(int i){
		if(SvcBuildRules.Instance.isDiscoverMode){
			int j,k;
			j=k=0;
			for (j=5;j<12;j++){
				ListOfProfiles[i].OriginalLevelsStatus[j].Unlockable = false;
			}
			for (j=1;j<5;j++){
				for (k=(j*12)+2;k<(j+1)*12;k++)
				{
					ListOfProfiles[i].OriginalLevelsStatus[k].Unlockable = false;
				}
			}
		}
	}
	
	public void LoadProfiles()
	{
		for(int i = 0; i < 3; i++)
		{
			if (File.Exists(GetFilePath(i)))
			{
				// Creates an XmlSerializer.
            	XmlSerializer ser = new XmlSerializer(typeof(WBProfile));
            	// Opens the file containing the data that you want to deserialize.
            	FileStream fs = new FileStream(GetFilePath(i), FileMode.Open);
				ListOfProfiles[i] = (WBProfile)ser.Deserialize(fs);
				
				fs.Close();
				
	            // ProfileId is not in the file, so it is set from the slot index after each load.
	            ListOfProfiles[i].ProfileId = i;
				// Unlockable is not saved, so discover mode must be applied again after every
				// load.
				ApplyDiscoverMode(i);
			}
		}
	}

	private static string GetFilePath(int fileId)
	{
		// Slot 2 maps to "<persistentDataPath>/profile_2.xml".
		return string.Format("{0}/profile_{1}.xml", Application.persistentDataPath, fileId);
	}
	
	
	public bool CreateProfile(int index, string profileName)
	{
		if (ListOfProfiles[index] != null)
		{
			return false;
		}
			
		// The new WBProfile already carries default level statuses and a language.
		ListOfProfiles[index] = new WBProfile();
		ListOfProfiles[index].ProfileId = index;
		ListOfProfiles[index].ProfileName = profileName;
		
		// Create the save directory
		Directory.CreateDirectory(string.Format("{0}/profileDirectory_{1}", Application.persistentDataPath,ListOfProfiles[index].ProfileId));
		
		// Save activeProfile
		int previousProfileIndex = CurrentProfile;
		// SaveProfile writes the CurrentProfile slot, so the new index is set for the save and the
		// previous selection is restored afterwards.
		CurrentProfile = index;
		SaveProfile();
		CurrentProfile = previousProfileIndex;
		
		ApplyDiscoverMode(index);
		
		return true;
	}


	/// <summary>
	/// Returns false for an empty slot. Otherwise it deletes the profile directory with its
	/// contents, then clears the slot and removes the profile file.
	/// </summary>
	public bool DeleteProfile(int index)
	{
		if (ListOfProfiles[index] == null)
		{
			return false;
		}
		
		// Delete the save directory
		Directory.Delete(string.Format("{0}/profileDirectory_{1}", Application.persistentDataPath,ListOfProfiles[index].ProfileId), true);
		
		ListOfProfiles[index] = null;
		
		if (File.Exists(GetFilePath(index)))
		{
			File.Delete(GetFilePath(index));
		}
		
		return true;
	}
	
	/// <summary>
	/// Checks the files on disk rather than the slots in memory; any existing profile file means
	/// this is not the first launch.
	/// </summary>
	public bool CheckFirstLaunch()
	{
		for (int i = 0; i < ListOfProfiles.Count(); i++)
		{
		
			if (File.Exists(GetFilePath(i)))
			{
				return false;
			}
		}
		return true;
	}

	public void UpdateStatusWithLoss()
	{
		// With id -1 no record changes, but the profile is still saved.
		if (CurrentLevelId != -1)
		{
			if (CurrentLevelIsCustom)
			{
				// Level ids are 1-based, hence the -1 index.
				ListOfProfiles[CurrentProfile].CustomLevelsStatus[CurrentLevelId - 1].NumberOfTries++;
			}
			else
			{
				ListOfProfiles[CurrentProfile].OriginalLevelsStatus[CurrentLevelId - 1].NumberOfTries++;
			}
		}
		SaveProfile();
	}

	public void UpdateStatusWithWin(int totalOfForces)
	{
		if (CurrentLevelId != -1)
		{
			if (CurrentLevelIsCustom)
			{
				UpdateLevelWithWin(ListOfProfiles[CurrentProfile].CustomLevelsStatus[CurrentLevelId - 1], totalOfForces);
			}
			else
			{
				WBLevelStatus[] levels = ListOfProfiles[CurrentProfile].OriginalLevelsStatus;
				UpdateLevelWithWin(levels[CurrentLevelId - 1], totalOfForces);
				
				// Unlock the next level that can be unlocked
				if (WBLevelManager.Instance.CurrentLevel < levels.Count() - 1 && CurrentLevelId < levels.Length)
				{
					while (CurrentLevelId < 60 && !levels[CurrentLevelId].Unlockable)
					{
						CurrentLevelId++;
					}
					if (CurrentLevelId < 60)
					{
						levels[CurrentLevelId].Unlocked = true;
					}
				}
				
				// Unlock as many levels as achievements earned
				int achievementCount = CountAchievments();
				Debug.Log(achievementCount);
				for (int i = 0; i < achievementCount && i < 60; i++)
				{
					if (levels[i].Unlockable)
					{
						levels[i].Unlocked = true;
					}
				}
			}
		}
		SaveProfile();
	}

    /// <summary>
    /// Example with ZMin 6 and ZMax 10. A first win with 8 sets Min = Max = 8. A later 6 sets
    /// MinAchieved and MinValue 6 and keeps Max 8. A later 10 sets MaxAchieved, and the else branch
    /// keeps Min 6 and Max 10.
    /// </summary>
    private static void UpdateLevelWithWin(WBLevelStatus level, int totalOfForces)
    {
        if (LoadScenePlay.ZMax == totalOfForces)
        {
            level.MaxAchieved = true;
            level.MaxValue = totalOfForces;
        }

        if (LoadScenePlay.ZMin == totalOfForces)
        {
            level.MinAchieved = true;
            level.MinValue = totalOfForces;
            if (!level.Achieved)
                level.MaxValue = totalOfForces;
        }
        else if (!level.Achieved)
        {
            level.MinValue = totalOfForces;
            level.MaxValue = totalOfForces;
        }
        else
        {
            level.MinValue = (totalOfForces < level.MinValue) ? totalOfForces : level.MinValue;
            level.MaxValue = (totalOfForces > level.MaxValue) ? totalOfForces : level.MaxValue;
        }

        level.Achieved = true;
    }
    
	
	private int CountAchievments()
	{
		return ListOfProfiles[CurrentProfile].OriginalLevelsStatus.Aggregate(0, (acc, lvl) => 
			{ 
				if (lvl.MaxAchieved) acc++;
				if (lvl.MinAchieved) acc++;
				if (lvl.Achieved) acc++;
				return acc;
			});
	}
			
	/// <summary>
	/// A name starting with "custom" drops its first seven characters, so "custom-3" becomes id 3
	/// in the custom list. The rest must parse as an integer or int.Parse throws.
	/// </summary>
	public void LoadedLevel(string levelName)
	{
		string trueName = levelName;
		
		if (levelName.StartsWith("custom"))
		{
			CurrentLevelIsCustom = true;
			trueName = levelName.Substring(7);
		}
		else
		{
			CurrentLevelIsCustom = false;
		}
		
		CurrentLevelId = int.Parse(trueName);
	}
	
	public bool NextLevelUnlocked()
	{
		if (!CurrentLevelIsCustom && CurrentLevelId != 60)
		{
			// Because ids are 1-based, index CurrentLevelId is the next level; level 60 has no
			// next one.
			return ActiveProfile.OriginalLevelsStatus[CurrentLevelId].Unlocked;
		}
		return false;
	}

    /// <summary>
    /// With no active profile, the language comes from PlayerPrefs and defaults to "English".
    /// </summary>
    public string GetLang()
    {
        // If the profile is null, return the language of the global var
        return ActiveProfile == null ? PlayerPrefs.GetString("Language","English") : ActiveProfile.LangSetting;
    }

    
}
