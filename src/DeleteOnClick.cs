/*
 * Deletes whatever the player releases the left mouse button over, then removes itself, so each
 * instance handles one click. The click is projected onto a plane at each candidate's depth and
 * rounded to the integer grid. Force objects are checked first, then anchors, then physic
 * components, and only the first group with a match is acted on. A match is deleted through its
 * Data.DeleteComponent, plays the destroy sound and marks GUIScript.ChangedSinceLastSolve. A click
 * where TryToPlay never ran plays the misclick sound instead.
 */
using System.Linq;
using UnityEngine;

public class DeleteOnClick : MonoBehaviour
{
    
    /// <summary>
    /// Stays true until TryToPlay runs. A click that matches nothing deletable, or hits two force
    /// objects, leaves it true and gets the misclick sound.
    /// </summary>
    bool _misclicked = true;
    
    // Use this for initialization
    void Start ()
    {
	
    }

    /// <summary>
    /// Set at the end of the first Update, so a mouse release in that first frame is ignored and
    /// only a later release triggers deletion.
    /// </summary>
    bool _start;

    // Update is called once per frame
    void Update()
    {
        if (Input.GetMouseButtonUp(0) && _start)
        {
            bool nothingDeleted = true;
            // Each object gets a plane at its own z, so objects on different layers are hit where
            // the ray crosses their layer. Example: the ray meets the plane at (2.4, -0.6), which
            // rounds to (2, -1); a force object with a put at x 2, y -1 matches.
            var forceObjects = FindSceneObjectsOfType(typeof (WBForceObjectScript)).Where(
                obj =>
                {
                    Plane plane = new Plane(Vector3.back, ((obj as WBForceObjectScript).transform.position.z));
                    Ray camray = Camera.main.ScreenPointToRay(Input.mousePosition);
                    float distance = 0;
                    if (plane.Raycast(camray, out distance))
                    {
                        Vector3 targetPoint = camray.GetPoint(distance);
                        targetPoint = new Vector3(Mathf.RoundToInt(targetPoint.x), Mathf.RoundToInt(targetPoint.y), Mathf.RoundToInt(targetPoint.z));
                        return (obj as WBForceObjectScript).Data.OccupiedPuts.Any(put => ((put.x == targetPoint.x) && (put.y == targetPoint.y)));
                    }
                    return false;
                }).Cast<WBForceObjectScript>().ToList();
            // Two matches are reported as an error, and nothing is deleted.
            if (forceObjects.Count >= 2)
            {
                Debug.LogError("Two forceobjects on the same spot !");
            }
            else if (forceObjects.Count == 1)
            {
                GUIScript.ChangedSinceLastSolve = true;
                // Plays the destroy sound before deleting; nothingDeleted is set but never read afterwards.
                TryToPlay(false);
                foreach (var forceobject in forceObjects)
                {
                    if(forceobject.Data.DeleteComponent()) nothingDeleted = false;
                }
            }
            else
            {
                
                // Searched only when no force object was hit; anchors match on their single X/Y
                // cell, not a list of occupied cells.
                var anchors = FindSceneObjectsOfType(typeof (WBAnchorScript)).Where(
                    obj =>
                    {
                        Plane plane = new Plane(Vector3.back, ((obj as WBAnchorScript).transform.position.z));
                        Ray camray = Camera.main.ScreenPointToRay(Input.mousePosition);
                        float distance = 0;
                        if (plane.Raycast(camray, out distance))
                        {
                            Vector3 targetPoint = camray.GetPoint(distance);
                            targetPoint = new Vector3(Mathf.RoundToInt(targetPoint.x), Mathf.RoundToInt(targetPoint.y), Mathf.RoundToInt(targetPoint.z));
                            return ((obj as WBAnchorScript).Data.X == targetPoint.x && (obj as WBAnchorScript).Data.Y == targetPoint.y);
                        }
                        return false;
                    }).ToList();
                if (anchors.Count >= 2)
                {
                    Debug.LogError("Two anchors on the same spot !");
                }
                else if (anchors.Count == 0)
                {
                    var selectables = FindSceneObjectsOfType(typeof (WBPhysicComponentScript)).Where(
                        obj =>
                        {
                            Plane plane = new Plane(Vector3.back, ((obj as WBPhysicComponentScript).transform.position.z));
                            Ray camray = Camera.main.ScreenPointToRay(Input.mousePosition);
                            float distance = 0;
                            if (plane.Raycast(camray, out distance))
                            {
                                Vector3 targetPoint = camray.GetPoint(distance);
                                targetPoint = new Vector3(Mathf.RoundToInt(targetPoint.x), Mathf.RoundToInt(targetPoint.y), Mathf.RoundToInt(targetPoint.z));
                                return (obj as WBPhysicComponentScript).Data.OccupiedPuts.Any(put => ((put.x == targetPoint.x) && (put.y == targetPoint.y)));
                            }
                            return false;
                        }).ToList();
                    // Only the first match is deleted, even if several components share the cell.
                    // The initial global pivot is skipped, which leaves the click counted as a
                    // misclick.
                    if (selectables.Count != 0 && !(selectables[0] is WBInitialGlobalPivotScript))
                    {
                        TryToPlay(false);
                        GUIScript.ChangedSinceLastSolve = true;
                        if (( selectables[0] as WBPhysicComponentScript).Data.DeleteComponent()) nothingDeleted = false;
                    }
                }
                else
                {
                    if (!(anchors[0] is WBInitialGlobalPivotScript))
                    {
                        TryToPlay(false);
                        GUIScript.ChangedSinceLastSolve = true;
                        if ((anchors[0] as WBAnchorScript).Data.DeleteComponent()) nothingDeleted = false;
                    }
                }
            }
            if (_misclicked)
                TryToPlay(true);
            // Closes the deletion menu; the play screen also rechecks its object limit, even after
            // a miss.
            if (GetComponent<GUIScript>() != null) GetComponent<GUIScript>().CurrentMenu = GUIScript.CurrentMenuEnum.None;
            else GetComponent<GUIScriptPlay>().CheckMaxObjects(null);
            // Removing the component ends delete mode, so one instance deletes at most one object.
            Destroy(this);
        }
        _start = true;
    }


    /// <summary>
    /// Clearing _misclicked here is what suppresses the misclick sound after a hit. Clips come from
    /// the scene's DeletionSounds object; if it or the chosen clip is missing, nothing plays. Each
    /// sound adds a new OneShotSoundPlayer to this GameObject.
    /// </summary>
    private void TryToPlay(bool playMisclickSound)
    {
        _misclicked = false;
        var soundHolder = (DeletionSounds)FindObjectOfType(typeof(DeletionSounds));
        AudioClip playedSound = null;
        if (soundHolder != null)
        {
            if (playMisclickSound) playedSound = soundHolder.MisclickSound;
            else playedSound = soundHolder.DestroySound;
        }
        if (playedSound != null)
        {
            OneShotSoundPlayer player = gameObject.AddComponent<OneShotSoundPlayer>();
            player.PlayClip(playedSound);
        }
    }
}
