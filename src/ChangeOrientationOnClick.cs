/*
 * Lets a left click, made while no GUI menu is open, change the orientation of the oriented force
 * objects at the clicked grid cell. The click ray is cast onto the z = 0 plane, and the hit point
 * is rounded to whole coordinates and matched against each object's Data X and Y.
 */
using UnityEngine;
using System.Linq;

public class ChangeOrientationOnClick : MonoBehaviour
{
	private bool _start;
		
	private GUIScript _script;

	private void Start()
	{
		_script = FindSceneObjectsOfType(typeof(GUIScript)).First() as GUIScript;
	}
	
	private void Update()
	{
		if(_script.CurrentMenu == GUIScript.CurrentMenuEnum.None)
		{
			if(Input.GetMouseButtonDown(0) && _start)
			{
				var p = new Plane(Vector3.back, Vector3.zero);
	            Ray r = Camera.main.ScreenPointToRay(Input.mousePosition);
	            float t = 0;
	            if (p.Raycast(r, out t))
	            {
	                Vector3 targetPoint = r.GetPoint(t);
	                targetPoint = new Vector3(Mathf.RoundToInt(targetPoint.x), Mathf.RoundToInt(targetPoint.y), Mathf.RoundToInt(targetPoint.z));
	                var list = GameObject.FindSceneObjectsOfType(typeof(WBOrientedForceObjectScript)).Cast<WBOrientedForceObjectScript>().Where(obj => obj.Data.X == targetPoint.x && obj.Data.Y == targetPoint.y).ToList<WBOrientedForceObjectScript>();
	                if(list.Count >= 2)
	                {
	                	Debug.LogError("Two Oriented Objects on the same spot !");
	                }
	                foreach(WBOrientedForceObjectScript obj in list)
	                {
	                	obj.Data.ChangeOrientation();
	                }
	            }
			}
		}
		// Because _start becomes true only at the end of the first Update, a click pressed in that
		// first frame is ignored.
		_start = true;
	}
}
