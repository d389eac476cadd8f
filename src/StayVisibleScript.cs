/*
 * Re-enables the renderer every _updateSeconds, so anything that disables it is undone at the next
 * tick.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

[RequireComponent(typeof (Renderer))]
public class StayVisibleScript : MonoBehaviour {
    public float _updateSeconds = 0 ;
    // Use this for initialization
    void Start () 
    {
        StartCoroutine(SetRendererVisible()) ;
    }
    
    IEnumerator SetRendererVisible()
    {
      while (true)
      {
        renderer.enabled = true;
        // With the default of 0, the wait ends by the next frame.
        yield return new WaitForSeconds(_updateSeconds);
      }
    }
}
