/*
 * Result panel that hides every renderer on this object and its children when it starts. After
 * _timeToWait seconds it shows them again along with Retry and Quit buttons. Retry only removes
 * the panel, while Quit also loads the level chooser.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

public class WinLooseInterface : MonoBehaviour {
	
	public bool _retry;
	/// <summary>
	/// Whole seconds passed to WaitForSeconds, which counts scaled game time.
	/// </summary>
	public int _timeToWait;

	// Use this for initialization
	public void Start () 
	{
		// GetComponentsInChildren also returns renderers on this object itself.
		IEnumerable<Renderer> renderers = gameObject.GetComponentsInChildren(typeof(Renderer)).Cast<Renderer>();
		
		foreach (Renderer renderer in renderers)
		{
			renderer.enabled = false;	
		}
		
		IsShowing = false;		
		StartCoroutine(ShowMe());	
	}
	
	private bool IsShowing { get; set; }

	void OnGUI()
	{
		if(IsShowing)
		{
			if( GUI.Button(new Rect(Screen.width/2 - 75,Screen.height/2-20,150,20),"Retry"))
			{
				this.RetryLevel();
			}
			
			if( GUI.Button(new Rect(Screen.width/2 - 75,Screen.height/2,150,20),"Quit"))
			{
				Application.LoadLevel("WBChoosePlayLevel");
				Destroy(gameObject);
			}
		}
	}
	
	private void RetryLevel(){
		// Destroying the panel leaves the current scene running, so the player can try again.
		Destroy(gameObject);
	}
	
	private IEnumerator ShowMe()
	{
		
		yield return new WaitForSeconds(_timeToWait);
		
		IEnumerable<Renderer> renderers = gameObject.GetComponentsInChildren(typeof(Renderer)).Cast<Renderer>();
		
		foreach (Renderer renderer in renderers)
		{
			renderer.enabled = true;	
		}
		
		// Buttons appear only after the renderers are shown, so both show up together.
		IsShowing = true;
	}
}
