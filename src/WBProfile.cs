/*
 * Player profile saved as XML: name, language and status records for 60 original and 12 custom
 * levels. A new profile has only the first original level unlocked and all custom levels unlocked.
 * Its language is the system language when it is one of seven supported ones, otherwise English.
 * ProfileId is not saved; the manager sets it after loading.
 */
using UnityEngine;
using System.Xml.Serialization;

[XmlType]
public class WBProfile
{

	/// <summary>
	/// Defaults to 0; the ProfileId setter only ever stores 1 to 3.
	/// </summary>
	private int _profileId;
	
	[XmlAttribute]
	public string _profileName;
	
	[XmlAttribute]
	public string _langSetting;
	
	/// <summary>
	/// These public fields have no XmlIgnore, so XmlSerializer writes and reads them with the
	/// profile.
	/// </summary>
	public string cheatedProfile = "Stardust";
	
	public string CheatedEditorProfile = "StardustEdit";
	
	public WBProfile()
	{
		ProfileName = "Default";				
	
		
		// Creating the levelStatus table		
		OriginalLevelsStatus = new WBLevelStatus[60];
		// Level ids are 1-based while the array is 0-based: level 5 is stored at index 4.
		for (int i = 1; i <= 60; i++){
			OriginalLevelsStatus[i-1] = new WBLevelStatus();
			OriginalLevelsStatus[i-1].LevelId = i;
		}
		OriginalLevelsStatus[0].Unlocked = true;
		
		CustomLevelsStatus = new WBLevelStatus[12];
		for (int i = 1; i <= 12; i++)
		{
			CustomLevelsStatus[i-1] = new WBLevelStatus();
			CustomLevelsStatus[i-1].Unlocked = true;
			CustomLevelsStatus[i-1].LevelId = i;
		}

	    // Languages are compared by enum name; for example Japanese, or Unknown, falls back to
	    // "English".
	    if (Application.systemLanguage == SystemLanguage.Unknown ||
	        (Application.systemLanguage.ToString() != "Dutch" &&
	         Application.systemLanguage.ToString() != "English" &&
	         Application.systemLanguage.ToString() != "French" &&
	         Application.systemLanguage.ToString() != "German" &&
	         Application.systemLanguage.ToString() != "Italian" &&
	         Application.systemLanguage.ToString() != "Portuguese" &&
	         Application.systemLanguage.ToString() != "Spanish"))
	    {
	        LangSetting = SystemLanguage.English.ToString();
	    }
	    else
	    {
	        LangSetting = Application.systemLanguage.ToString();
	    }
    }
	
	public string ProfileName 
	{ 
		get 
		{ 
			return _profileName;
		} 
		set 
		{
			_profileName = value;
		} 
	}
	
	[XmlIgnore]
	public int ProfileId
	{
		get 
		{ 
			return _profileId;
		} 
		set 
		{
			// Values outside 1 to 3 are ignored without error: setting 0 leaves the current id, so
			// slot 0 keeps its default of 0.
			if(value > 0 && value <= 3)
			{
				_profileId = value;				
			}
		} 
	}
	
	[XmlAttribute]
	public string LastAutoSave {get; set;}
	
	[XmlArray]
	public WBLevelStatus[] OriginalLevelsStatus {get; set;}
	
	[XmlArray]
	public WBLevelStatus[] CustomLevelsStatus {get; set;}
	
	public string LangSetting {
		get
		{
			return _langSetting;
		}
		set 
		{
			_langSetting = value;
		}
	}
}
