/*
 * Moves its GameObject along the integer grid under the mouse while the left button is held,
 * preferring a spot where the dragged item could attach to something. Start groups all situated
 * objects by exact z depth and records the mouse's grid cell on each depth's plane. Update
 * refreshes those cells and, when any cell changes, runs CheckAttachable depth by depth until one
 * reports an attachment through _tempAttached. With no attachment, the object falls back to its
 * cell on the z = 0 plane.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class FollowMouseSnapOnGrid : MonoBehaviour
{
    /// <summary>
    /// Keyed by the exact float z of each object, so only objects at identical depths share a list.
    /// </summary>
    private Dictionary<float, List<WBSituatedObjectScript>> _depthSortedObjectList;
    /// <summary>
    /// Rounded mouse cell per depth. x and y are integers, while z keeps the plane's depth.
    /// </summary>
    private Dictionary<float, Vector3> _savedPositions;
    /// <summary>
    /// Shared with CheckAttachable. It is cleared before each scan and set when a depth allows an
    /// attachment, which stops the scan.
    /// </summary>
    private bool _tempAttached;

    // Use this for initialization
    void Start()
    {
        _depthSortedObjectList = FindSceneObjectsOfType(typeof (WBSituatedObjectScript))
            .Cast<WBSituatedObjectScript>()
            .Aggregate(new Dictionary<float, List<WBSituatedObjectScript>>(), (acc, obj) =>
            {
                if (!acc.ContainsKey(obj.transform.position.z))
                {
                    acc.Add(obj.transform.position.z, new List<WBSituatedObjectScript>());
                }
                acc[obj.transform.position.z].Add(obj);
                return acc;
            });

        _savedPositions = new Dictionary<float, Vector3>();
        foreach (var zposition in _depthSortedObjectList.Keys)
        {

            Plane plane = new Plane(Vector3.back, (zposition));
            Ray camray = Camera.main.ScreenPointToRay(Input.mousePosition);
            float distance = 0;
            if (plane.Raycast(camray, out distance))
            {
                Vector3 targetPoint = camray.GetPoint(distance);
                _savedPositions.Add(zposition, new Vector3(Mathf.RoundToInt(targetPoint.x), Mathf.RoundToInt(targetPoint.y), targetPoint.z));
            }
        }
        // Reads the entry for key 0, so there must be a situated object at z = 0 whose plane the
        // camera ray hits, or the lookup throws.
        transform.position = _savedPositions[0];
        // Both flags are static, so this marks the one the scene's screen reads.
        GUIScript.ChangedSinceLastSolve = GUIScriptPlay.ChangedSinceLastSolve = true;
    }

    // Update is called once per frame
    void Update()
    {

        bool _movedSinceLastCheck = false;
        if (Input.GetKey(KeyCode.Mouse0))
        {
            foreach (var zposition in _depthSortedObjectList.Keys)
            {
                Plane plane = new Plane(Vector3.back, (zposition));
                Ray camray = Camera.main.ScreenPointToRay(Input.mousePosition);
                float distance = 0;
                if (plane.Raycast(camray, out distance))
                {
                    Vector3 targetPoint = camray.GetPoint(distance);
                    var roundedVect = new Vector3(Mathf.RoundToInt(targetPoint.x), Mathf.RoundToInt(targetPoint.y), targetPoint.z);
                    if (_savedPositions[zposition] != roundedVect)
                    {
                        _savedPositions[zposition] = roundedVect;
                        _movedSinceLastCheck = true;
                    }
                }
            }
        }

        if (_movedSinceLastCheck)
        {
            _movedSinceLastCheck = false;
            _tempAttached = false;
            foreach (var key in _depthSortedObjectList.Keys)
            {
                this.CheckAttachable(key);
                if (_tempAttached) break;
            }
            
        }
        
    }

    /// <summary>
    /// The dragged item is the Data of the first FollowMouseSnapOnGrid in the scene that has a
    /// WBSituatedObjectScript. A physic component can land on an anchor it may attach to, and an
    /// anchor on a component that accepts it. On the first success the object stays at this depth's
    /// cell.
    /// </summary>
    private void CheckAttachable(float z)
    {
        var markedObject = FindSceneObjectsOfType(typeof (FollowMouseSnapOnGrid))
            .Cast<FollowMouseSnapOnGrid>().Where(
            compo => compo.GetComponent<WBSituatedObjectScript>() != null)
            .First().GetComponent<WBSituatedObjectScript>().Data;

        foreach (var obj in _depthSortedObjectList[z])
        {
            transform.position = _savedPositions[z];
            if (markedObject is WBPhysicComponent && obj is WBAnchorScript)
            {
                var comp = (WBPhysicComponent)markedObject;
                if (comp.CanAttachToAnchor((obj as WBAnchorScript).Data))
                {
                    _tempAttached = true;
                    return;
                }
            }
            else if (markedObject is WBAnchor && obj is WBPhysicComponentScript)
            {
                var anchor = (WBAnchor)markedObject;
                if ((obj.Data as WBPhysicComponent).CanAddAnchor(anchor))
                {
                    _tempAttached = true;
                    return;
                }
            }
        }

        if (!_tempAttached)
            transform.position = _savedPositions[0];
    }
}
