/*
 * Runs a step-by-step tutorial described by an XML TextAsset that is deserialized into
 * TutorialData. OnEnable parses the data, creates the bookkeeping lists and sets the starting
 * step. Setting CurrentTutorialStep first undoes the previous step and then applies the new one:
 * it hides or shows named objects, toggles component types found by reflection, spawns highlight
 * zones and wires clickable objects to the next step. The text zone's Finished_Read event places
 * the highlight zones and enables those buttons once the step text has been read to the end.
 * Setting the step to null destroys the tutorial object.
 */
using UnityEngine;
using System.Xml;
using System.Collections.Generic;
using System;
using System.Linq;
using System.Text.RegularExpressions;

public class TutorialScript : MonoBehaviour
{
	/// <summary>
	/// Guards PlaceHighlightedZones so that zones are created once per step; ChangeStep resets it.
	/// </summary>
	private bool	isHighlighted    = false;
	public TextAsset	_tutorialSerializedData;

	public GameObject	_hightlightedZonePrefab;
	public GameObject	_hightlightedInfoZonePrefab;
	public GameObject	_textZonePrefab;

	public TutorialTextZoneScript	_textZone;

	public TutorialTextZoneScript TextZone
	{
		get { return _textZone; }
		set { _textZone = value; }
	}

	private TutorialData			_currentTutorialData;
	protected TutorialData CurrentTutorialData
	{
		get { return _currentTutorialData; }
		set { _currentTutorialData = value; }
	}

	private TutorialElement			_currentTutorialStep;
	public TutorialElement CurrentTutorialStep
	{
		get { return _currentTutorialStep; }
		set
		{
			// The old step is undone first, even when the new value is null. Before _initialized
			// is set, a non-null value is ignored and the step stays unset.
			if(_currentTutorialStep != null)
				DesactivateStep();
			if(value == null)
				Destroy(gameObject);
			else
				if(_initialized)
				{
					_currentTutorialStep = value;
					ActivateStep();
				}
		}
	}
	
	/// <summary>
	/// These lists record what the current step changed, so that DesactivateStep reverts exactly
	/// those objects and components. ActivateStep clears them and OnEnable creates them.
	/// </summary>
	public List<GameObject>  DesactivatedObjects { get; set; }
	public List<GameObject>  ActivatedObjects { get; set; }
	public List<Component>   DisabledComponents { get; set; }
	public List<Component>   EnabledComponents { get; set; }
	public List<GameObject>  CreatedHighlightedZones { get; set; }
	public List<GameObject>  CreatedHighlightedInfoZones { get; set; }

	public List<KeyValuePair<Action,ClickablePlaneScript>> AddedActions { get; set; }

	/// <summary>
	/// Reverses ActivateStep: it unhooks the click actions, hides objects the step showed, sets
	/// toggled components back, shows hidden objects again and destroys the step's highlight zones.
	/// The null checks skip components destroyed since they were recorded.
	/// </summary>
	private void DesactivateStep()
	{
		foreach(var paire in AddedActions)
			paire.Value.Clicked -= paire.Key;
		foreach(GameObject go in ActivatedObjects)
		{
			go.SetActiveRecursively(false);
		}
		foreach(Component comp in EnabledComponents)
		{
			if(comp != null)
				comp.GetType().GetProperty("enabled").SetValue(comp, false, null);
		}
		foreach(Component comp in DisabledComponents)
		{
			if(comp != null)
				comp.GetType().GetProperty("enabled").SetValue(comp, true, null);
		}
		foreach(GameObject go in DesactivatedObjects)
			go.SetActiveRecursively(true);

		foreach(GameObject go in CreatedHighlightedZones)
		{
			go.SetActiveRecursively(false);
			// DestroyImmediate removes the zone in this same frame rather than at the end of the
			// frame.
			DestroyImmediate(go);
		}
		foreach(GameObject go in CreatedHighlightedInfoZones)
		{
			go.SetActiveRecursively(false);
			DestroyImmediate(go);
		}
	}

	private void ActivateStep()
	{
		AddedActions.Clear();
		ActivatedObjects.Clear();
		EnabledComponents.Clear();
		DisabledComponents.Clear();
		DesactivatedObjects.Clear();
		CreatedHighlightedZones.Clear();
		CreatedHighlightedInfoZones.Clear();
		
		if(CurrentTutorialStep.Text.Equals(string.Empty))
			_textZonePrefab.SetActiveRecursively(false);
		else
		   _textZonePrefab.SetActiveRecursively(true);

		// This scene snapshot serves the deactivate pass below; objects already inactive do not
		// appear in it, so the activate pass looks through all objects.
		GameObject[] objects = (GameObject[])FindSceneObjectsOfType(typeof(GameObject));



		foreach(GameObject go in objects)
		{
			// Matching is by exact GameObject name, so every active object with a listed name is
			// hidden.
			if(CurrentTutorialStep.DesactivatedObjects != null && CurrentTutorialStep.DesactivatedObjects.Contains(go.name))
			{
				DesactivatedObjects.Add(go);
				// An animated object is stopped and sampled at the end of its clip before it is
				// hidden, so it is left in its final pose.
				if(go.animation != null && go.animation.clip != null)
				{
					go.animation.Stop();
					go.gameObject.SampleAnimation(go.animation.clip, go.animation.clip.length);
				}
				go.SetActiveRecursively(false);
			}
		}

		if(CurrentTutorialStep.DisabledTypes != null)
		{
			Type type = null;
			foreach(GameObjectCompoTypeLink types in CurrentTutorialStep.DisabledTypes)
			{			
				// Searches each loaded assembly for the type name. The break after the first
				// assembly whose type has an enabled property ends the search, so a type name is
				// handled once.
				foreach(var a in AppDomain.CurrentDomain.GetAssemblies())
				{
					type = a.GetType(types.TypeName);
					if(type != null)
					{
						UnityEngine.Object[] objs = FindObjectsOfType(type);
						System.Reflection.PropertyInfo enabledField = type.GetProperty("enabled");
						if(enabledField != null)
						{
							foreach(UnityEngine.Object o in objs)
							{
								Component c = (Component)o;
								// Only components that are currently enabled and whose GameObject
								// name matches the regex are disabled and recorded, so
								// DesactivateStep re-enables just those. For example, the regex
								// ^Door matches Door1 and DoorBig.
								if(c != null && Regex.IsMatch(c.name,types.GameObjectNameRegex) && (bool)enabledField.GetValue(c,null) == true)
								{
									DisabledComponents.Add(c);
									enabledField.SetValue(c,false,null);
								}
							}
							break;
						}
					}
					
				}
				
			}
		}
		if(CurrentTutorialStep.EnabledTypes != null)
		{
			foreach(GameObjectCompoTypeLink types in CurrentTutorialStep.EnabledTypes)
			{			
				Type type = null;
				foreach(var a in AppDomain.CurrentDomain.GetAssemblies())
				{
					type = a.GetType(types.TypeName);
					if(type != null)
					{
						UnityEngine.Object[] objs = FindObjectsOfType(type);
						System.Reflection.PropertyInfo enabledField = type.GetProperty("enabled");
						if(enabledField != null)
						{
							foreach(UnityEngine.Object o in objs)
							{
								Component c = (Component)o;
								// This mirrors the pass above: only currently disabled matches are
								// enabled and recorded.
								if(c != null && Regex.IsMatch(c.name,types.GameObjectNameRegex) && (bool)enabledField.GetValue(c,null) == false)
								{
									EnabledComponents.Add(c);
									enabledField.SetValue(c,true,null);
								}
							}
							break;
						}
					}
					
				}
				
			}
		}

		// Info zones appear as soon as the step starts, unlike plain highlight zones, which wait
		// for the text to be read.
		if(_hightlightedInfoZonePrefab != null)
		{
			foreach(HighlightedZone zone in CurrentTutorialStep.HighlightedInfoZones)
			{
				GameObject highlight = (GameObject)Instantiate(_hightlightedInfoZonePrefab, zone.Position, Quaternion.identity);
				highlight.transform.localScale = zone.Scale;
					// When a parent is found by name, zone.Position becomes an offset from the
					// parent and the zone follows the parent. For example, a parent at (2,0,0) and
					// a Position of (1,1,0) give (3,1,0).
					if(zone.AttachedParent != null && GameObject.Find(zone.AttachedParent) != null)
					{
						highlight.transform.parent = GameObject.Find(zone.AttachedParent).transform;
						highlight.transform.position = highlight.transform.parent.position + zone.Position;
					}
						
				CreatedHighlightedInfoZones.Add(highlight);
			}
		}

		foreach(GameObject go in Resources.FindObjectsOfTypeAll(typeof(GameObject)))
		{
			// Each object recorded here is hidden again when the step ends.
			if(CurrentTutorialStep.ActivatedObjects != null && CurrentTutorialStep.ActivatedObjects.Contains(go.name))
			{
				ActivatedObjects.Add(go);
				go.SetActiveRecursively(true);
			}
		}
	
		// Each next element turns a named object into a button that leads to its target step; a
		// ClickablePlaneScript is added if the object has none.
		foreach(GameObjectTutoEltIDLink elt in CurrentTutorialStep.NextElements)
		{
			GameObject go = GameObject.Find(elt.GameObjectName);
			if(go != null)
			{
				ClickablePlaneScript plane = go.GetComponent<ClickablePlaneScript>();
				if(plane == null)
					plane = go.AddComponent<ClickablePlaneScript>();
				// The next id is taken as the button is wired; -1 or an id not in the data ends the
				// tutorial.
	   			int nexteltid = elt.TutoEltID;
				Action action = delegate() {
		   			if(nexteltid != -1 && CurrentTutorialData.TutorialElements.Any( element => element.ID.Equals( nexteltid )) ) 
		   			{
						TutorialElement next = CurrentTutorialData.TutorialElements.First( elt2 => elt2.ID.Equals( nexteltid ) );
						ChangeStep(next);
					} 
		   			else
		   			{
						ChangeStep(null);
					}
					return;
				};
				plane.Clicked += action;
				// The delegate is stored with its plane so that DesactivateStep can remove exactly
				// this handler.
				AddedActions.Add(new KeyValuePair<Action, ClickablePlaneScript>(action,plane));
				// The button stays disabled until the Finished_Read handler added in Start enables
				// it after the text has been read.
				plane.enabled = false;

			}
			else
				Debug.LogWarning("Can't Find Damn :" + elt.GameObjectName);
		}

		// Setting Text last splits and shows the text, and can raise Finished_Read at once when
		// the text fits on one page.
		TextZone.Text = CurrentTutorialStep.Text;
	}


	/// <summary>
	/// Resets the highlight flag before switching so that the next step gets its own zones; a null
	/// argument ends the tutorial.
	/// </summary>
	private void ChangeStep(TutorialElement elt)
	{
		isHighlighted = false;
		CurrentTutorialStep = elt;
	}

	private void PlaceHighlightedZones()
	{
		// Runs on Finished_Read. The flag stops a repeated read of the same step, such as paging
		// back and then forward to the end, from creating duplicate zones.
		if(_hightlightedZonePrefab != null && !isHighlighted)
		{
			foreach(HighlightedZone zone in CurrentTutorialStep.HighlightedZones)
			{
				GameObject highlight = (GameObject)Instantiate(_hightlightedZonePrefab, zone.Position, Quaternion.identity);
				highlight.transform.localScale = zone.Scale;

				if(zone.AttachedParent != null && GameObject.Find(zone.AttachedParent) != null)
				{
					highlight.transform.parent = GameObject.Find(zone.AttachedParent).transform;
					highlight.transform.position = highlight.transform.parent.position + zone.Position;
				}

				CreatedHighlightedZones.Add(highlight);
			}
			isHighlighted = true;
		}
	}

	private void Start()
	{
		if(TextZone != null)
		{
			// Both handlers run every time the text zone shows its last page.
			TextZone.Finished_Read += PlaceHighlightedZones;
			TextZone.Finished_Read += delegate() {
				// Activation des boutons 
				foreach(GameObjectTutoEltIDLink elt in CurrentTutorialStep.NextElements)
				{
					GameObject go = GameObject.Find(elt.GameObjectName);
					if(go != null)
					{
						ClickablePlaneScript plane = go.GetComponent<ClickablePlaneScript>();
						plane.enabled = true;
					}
				}
			};
			// The first step was applied in OnEnable, before these handlers: its text is set again
			// so that a text read at once counts as read.
			if(CurrentTutorialStep != null)
				TextZone.Text = CurrentTutorialStep.Text;
		}
	}

	private void OnEnable()
	{
		// Runs on every enable, re-reading the data and restarting from StartTutorialID. Without
		// data the script stays uninitialized and no step is applied.
		if(InitializeTutorial())
		{
			_initialized = true;
			AddedActions = new List<KeyValuePair<Action, ClickablePlaneScript>>();
			ActivatedObjects = new List<GameObject>();
			EnabledComponents = new List<Component>();
			DisabledComponents = new List<Component>();
			DesactivatedObjects = new List<GameObject>();
			CreatedHighlightedZones = new List<GameObject>();
			CreatedHighlightedInfoZones = new List<GameObject>();
			// First throws if no element has the StartTutorialID.
			CurrentTutorialStep = CurrentTutorialData.TutorialElements.First( elt => elt.ID == CurrentTutorialData.StartTutorialID);
		}
	}

	private bool InitializeTutorial()
	{
		if(_tutorialSerializedData == null)
			return false;
		XmlTextReader reader=new XmlTextReader(new System.IO.StringReader(_tutorialSerializedData.text));
		// With a null XmlResolver the reader resolves no external resources such as DTDs.
		reader.XmlResolver = null;
		System.Xml.Serialization.XmlSerializer serializer;
    	serializer = new System.Xml.Serialization.XmlSerializer(typeof(TutorialData));
    	try {
        	// Only InvalidOperationException is caught, the exception XmlSerializer throws for bad
        	// input; in that case CurrentTutorialData keeps its earlier value.
        	CurrentTutorialData = (TutorialData)serializer.Deserialize(reader);
    	}
    	catch (InvalidOperationException e) {
        	Debug.LogError("ERROR:  Tutorial Script, smth happenned while deserializing tutorialdata : " + e.Message);
    	}
    	reader.Close();
		// Returns false when deserialization failed.
		return CurrentTutorialData != null;	
	}

	private bool _initialized;

	public void SkipStep()
	{
		// Skipping moves to the element whose ID is one higher, not to a NextElements target. For
		// example, from ID 3 it goes to ID 4, and if there is no ID 4 the tutorial ends.
		if(_initialized && CurrentTutorialStep != null && CurrentTutorialData != null && CurrentTutorialData.TutorialElements.Any(elt => elt.ID == CurrentTutorialStep.ID + 1))
		{
			ChangeStep(CurrentTutorialData.TutorialElements.First( elt => elt.ID == CurrentTutorialStep.ID + 1));
		}
		else
			ChangeStep(null);
	}
}
