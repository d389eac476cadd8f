/*
 * Unity component base that holds a back-reference to its situated object data.
 */
using UnityEngine;
 
public abstract class WBSituatedObjectScript : MonoBehaviour
{
    protected WBSituatedObjectScript()
        : base()
    {
    }

    public WBSituatedObject Data { get; set; }
}
