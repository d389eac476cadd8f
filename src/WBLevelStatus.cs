/*
 * XML-serialized progress record for one level: tries, unlock state, best time, force totals and
 * achievements.
 */
using UnityEngine;
using System.Xml.Serialization;
using System.Collections.Generic;

[XmlType]
public class WBLevelStatus
{
	public WBLevelStatus()
	{
		Achievements = new List<WBAchievementType>();
		NumberOfTries = 0;
		Unlockable = true;
		Unlocked = false;
		// The -1 values stay until the first win writes real totals; UpdateLevelWithWin only
		// overwrites MinValue and MaxValue when Achieved is still false.
		BestTime = -1f;
		MinValue = -1;
		MaxValue = -1;
		Achieved = false;
		MinAchieved = false;
		MaxAchieved = false; 
	}
	
	[XmlAttribute]
	public int LevelId {get; set;}
	
	[XmlAttribute] 
	public int NumberOfTries { get; set; }
	
	[XmlAttribute]
	public bool Unlocked { get; set; }
	
	[XmlAttribute]
	public float BestTime { get; set; }
	
	[XmlAttribute]
	public int MinValue { get; set; }
	
	[XmlAttribute]
	public int MaxValue { get; set; }
	
	[XmlAttribute]
	public bool Achieved { get; set; }
		
	[XmlAttribute]
	public bool MinAchieved { get; set; }
	
	[XmlAttribute]
	public bool MaxAchieved { get; set; }
	
	[XmlArray]
	public List<WBAchievementType> Achievements { get; set; }
	
	/// <summary>
	/// Unlockable is not saved, so a loaded profile starts with the constructor's true until
	/// discover mode clears it again.
	/// </summary>
	[XmlIgnore]
	public bool Unlockable { get; set; }
}
