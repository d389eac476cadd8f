/*
 * Plain data for one highlighted area, a parent name, position and scale, used in the tutorial
 * element arrays.
 */
using UnityEngine;
using System.Xml.Serialization;

public class HighlightedZone
{
	public string AttachedParent{get;set;}
	public Vector3 Position{get;set;}
	public Vector3	Scale{get;set;}
}
