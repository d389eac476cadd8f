/*
 * Unity calls OnMouseDown and OnMouseUpAsButton when this object's collider is pressed and then
 * released over it. On press, the component plays the attached audio source, if there is one, and
 * raises ClickedDown. On release, it raises ClickedUp and then Clicked. Start subscribes logging
 * handlers to three of the events and an empty handler to ExternalClickedUp.
 */
using UnityEngine;
using System;

using PLNELibrary;
using Mathematics.RationalNumbers;

public class ClickableHandlersScript : ClickablePlaneScript
{
	
  public override event Action Clicked ;
  public override event Action ClickedDown ;
  public override event Action ClickedUp ;
  public override event Action ExternalClickedUp;

	// Use this for initialization
  public override void Start ()
  {
    Debug.LogWarning ("WTFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFF !!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!");
    this.ClickedUp += () => {
      Debug.LogWarning ("I'm Up Clicked :" + this.name);
    };

    this.ExternalClickedUp += () => {

    };
    
    this.ClickedDown += () => {
      Debug.LogWarning ("I'm Down Clicked :" + this.name);    
    };
    
    this.Clicked += () => {
      Debug.LogWarning ("I'm Full Clicked :" + this.name);
    };
  }
	
	// Update is called once per frame
  public  override void Update ()
  {
	
	}
	
  public void OnMouseDown ()
  {
    if (this.audio != null) {
      this.audio.Play ();
    }

    // The events are invoked without a null check, so this relies on the handlers that Start
    // subscribed.
    this.ClickedDown ();
  }

  private void OnMouseUpAsButton (){
    this.ClickedUp ();
    this.Clicked();
  }
  
}
