/*
 * Narrows the inherited Data to WBAnchor; reading it fails if Data holds another type.
 */
using UnityEngine;

public abstract class WBAnchorScript : WBSituatedObjectScript {
	
	public new WBAnchor Data
	{
		get
		{
			return (WBAnchor)base.Data;
		}
		set
		{
			base.Data = value;
		}
	}
}
