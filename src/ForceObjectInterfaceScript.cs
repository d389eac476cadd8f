/*
 * Drives an in-scene editor for a force object's values through clickable cubes placed around it.
 * InitializeGUI positions the cubes relative to SelectedObject. Update maps a left click to the
 * cube under the mouse, and ChangeForceValue adjusts ForceValue or, in player mode, ForceValueMax.
 * Clicking the end cube zooms the camera back to OriginalPosition, clears the selection on
 * whichever GUI script is in the scene, and destroys this GameObject.
 */
using System;
using UnityEngine;

public class ForceObjectInterfaceScript : MonoBehaviour
{
    /// <summary>
    /// Must be set before InitializeGUI runs and before any click, since both dereference it.
    /// </summary>
    public WBForceObject SelectedObject { get; set; }
    public GUIScript CallingScript { get; set; }
    public Vector3 OriginalPosition { get; set; }

    /// <summary>
    /// Button cubes. Names with Ten step the value by 10 and the others by 1; Min cubes change
    /// ForceValue and Max cubes change ForceValueMax.
    /// </summary>
    public GameObject _increaseMinCubeTen,
    _decreaseMinCubeTen,
    _increaseMinCube,
    _decreaseMinCube,
    _increaseMaxCubeTen,
    _decreaseMaxCubeTen,
    _increaseMaxCube,
    _decreaseMaxCube,
    _endCube;

    /// <summary>
    /// When false, clicks on the Max cubes are ignored, leaving only the minimum value and the end
    /// cube active.
    /// </summary>
    public bool _playerMode;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetMouseButtonDown(0))
        {
            // The click is projected onto the depth of _increaseMinCube, which InitializeGUI sets
            // to -1, and that one plane serves every cube.
            Plane plane = new Plane(Vector3.back, new Vector3(0, 0, _increaseMinCube.transform.position.z));
            Ray camray = Camera.main.ScreenPointToRay(Input.mousePosition);
            float distance = -1;
            if (plane.Raycast(camray, out distance))
            {
                Vector3 targetPoint = camray.GetPoint(distance);
                // Rounds to the grid, where the cubes are placed, so a click anywhere on a cube
                // matches its position.
                targetPoint = new Vector3(Mathf.RoundToInt(targetPoint.x), Mathf.RoundToInt(targetPoint.y), Mathf.RoundToInt(targetPoint.z));
                // Exact vector equality works because the cubes sit on integer positions and the
                // click point is rounded. The first matching cube wins.
                if (_increaseMinCube.transform.position == targetPoint)
                {
                    ChangeForceValue(true, 1);
                }
                else if (_decreaseMinCube.transform.position == targetPoint)
                {
                    ChangeForceValue(true, -1);
                }
                else if (_increaseMinCubeTen.transform.position == targetPoint)
                {
                    ChangeForceValue(true, 10);
                }
                else if (_decreaseMinCubeTen.transform.position == targetPoint)
                {
                    ChangeForceValue(true, -10);
                }
                else if (_endCube.transform.position == targetPoint)
                {
                    ObjectDeselected();
                }
                else if (_playerMode)
                {
                    if (_increaseMaxCube.transform.position == targetPoint)
                    {
                        ChangeForceValue(false, 1);
                    }
                    else if (_decreaseMaxCube.transform.position == targetPoint)
                    {
                        ChangeForceValue(false, -1);
                    }
                    else if (_increaseMaxCubeTen.transform.position == targetPoint)
                    {
                        ChangeForceValue(false, 10);
                    }
                    else if (_decreaseMaxCubeTen.transform.position == targetPoint)
                    {
                        ChangeForceValue(false, -10);
                    }
                }

            }
        }
    }

    /// <summary>
    /// Adds the step, then clamps the result to 0..99. Example: ForceValue 95 with +10 becomes 105
    /// and is clamped to 99; 3 with -10 becomes 0.
    /// </summary>
    private void ChangeForceValue(bool isMin, int valueToAdd)
    {
        if (isMin)
        {
            SelectedObject.ForceValue += valueToAdd;
            if (SelectedObject.ForceValue < 0)
            {
                SelectedObject.ForceValue = 0;
            }
            else if (SelectedObject.ForceValue > 99)
            {
                SelectedObject.ForceValue = 99;
            }
        }
        else
        {
            SelectedObject.ForceValueMax += valueToAdd;
            if (SelectedObject.ForceValueMax < 0)
            {
                SelectedObject.ForceValueMax = 0;
            }
            else if (SelectedObject.ForceValueMax > 99)
            {
                SelectedObject.ForceValueMax = 99;
            }
        }
    }

    private bool comparePosition(GameObject objectToCompare, Vector3 position)
    {
        return (objectToCompare.transform.position.x == position.x-this.gameObject.transform.position.x && objectToCompare.transform.position.y == position.y && objectToCompare.transform.position.z == position.z);
    }

    /// <summary>
    /// Lays the cubes out on the z = -1 plane. Increase buttons sit one row below the object and
    /// decrease buttons three rows below, with min on the column to its left, max on the column to
    /// its right, and the end cube directly below it.
    /// </summary>
    public void InitializeGUI()
    {
        _increaseMinCube.transform.position = new Vector3(SelectedObject.X - 1, SelectedObject.Y - 1, -1);
        _decreaseMinCube.transform.position = new Vector3(SelectedObject.X - 1, SelectedObject.Y - 3, -1);
        _increaseMaxCube.transform.position = new Vector3(SelectedObject.X + 1, SelectedObject.Y - 1, -1);
        _decreaseMaxCube.transform.position = new Vector3(SelectedObject.X + 1, SelectedObject.Y - 3, -1);
        _endCube.transform.position = new Vector3(SelectedObject.X, SelectedObject.Y - 3, -1);
    }

    /// <summary>
    /// The zoom component is added to the main camera, so it outlives this interface. A scene with
    /// a GUIScript is treated as the editor; otherwise a GUIScriptPlay is expected to exist.
    /// </summary>
    private void ObjectDeselected()
    {
        var zoom = Camera.main.gameObject.AddComponent<AdditiveZoomCameraScript>();
        zoom.Initialize();
        zoom.ZoomTargetPos = OriginalPosition;
        zoom.IsAdditive = false;
        zoom.ZoomTime = 0.8f;
        zoom.ZoomLayer = 4;
        zoom.IgnoreBounds = true;
        zoom.StartCoroutine(zoom.Zoom());
        if (FindSceneObjectsOfType(typeof(GUIScript)).Length > 0)
        {
            (FindSceneObjectsOfType(typeof(GUIScript))[0] as GUIScript).CurrentState = GUIScript.GUIState.None;
            (FindSceneObjectsOfType(typeof(GUIScript))[0] as GUIScript)._selectedItem = null;
        }
        else
        {
            (FindSceneObjectsOfType(typeof(GUIScriptPlay))[0] as GUIScriptPlay).CurrentState = GUIScriptPlay.GUIState.None;
            (FindSceneObjectsOfType(typeof(GUIScriptPlay))[0] as GUIScriptPlay)._selectedItem = null;
        }
        
        Destroy(this.gameObject);
    }
}
