/*
 * Moves its object opposite to the pointer's travel on the z = 0 plane, measured from the point
 * recorded when the component starts, and keeps x and y within ±22. Start must capture the touch
 * and object positions before Update uses them.
 */
using UnityEngine;

/// <summary>
/// OnMouseDrag implementation
/// </summary>
public class InvertedDragObjectScript : MonoBehaviour {

	/// <summary>
	/// Half-widths of the allowed x and y range; z is never limited.
	/// </summary>
	private Vector2 Extremas {
		get;
		set;
	}

	public Vector3 TouchStartPosition {
		get;
		set;
	}
	
	public Vector3 ObjectStartPosition {
		get;
		set;
	}

	public void Start()
	{
		// A plane with normal Vector3.back through the origin, so pointer rays are projected onto
		// z = 0.
		Plane touchPlane = new Plane(Vector3.back, Vector3.zero);
		
		// Save where user clicked and also the node position
		Ray ray = Camera.main.ScreenPointToRay (Input.mousePosition);
		float enter = 0.0f;
		// If the ray misses the plane, both start positions keep their default of zero.
		if (touchPlane.Raycast(ray, out enter))
		{
			TouchStartPosition = ray.GetPoint(enter);
			ObjectStartPosition = transform.position;
		}

		Extremas = new Vector2(22, 22);
	}
	
	
	public void  Update()
	{
		// Move the node according to the distance travelled by the pointer from the click position
		Plane touchPlane = new Plane(Vector3.back, Vector3.zero);
		
		Ray ray = Camera.main.ScreenPointToRay (Input.mousePosition);
		float enter = 0.0f;
		if (touchPlane.Raycast(ray, out enter))
		{
			Vector3 newTouchPoint = ray.GetPoint(enter);
			
			Vector3 currentNodePosition = transform.position - ObjectStartPosition;
			// Adding back the displacement so far makes the new position current +
			// (TouchStartPosition − newTouchPoint), so the offset is applied again every frame.
			// With the pointer held 1 unit right of the start, the object moves 1 unit left per
			// frame until clamped.
			Vector3 delta = TouchStartPosition - newTouchPoint + currentNodePosition;
			transform.position = new Vector3(ObjectStartPosition.x + delta.x,
			                                 ObjectStartPosition.y + delta.y,
			                                 ObjectStartPosition.z + delta.z);

			// Now check the limits
			if (Mathf.Abs(transform.position.x) > Extremas.x)
			    transform.position = new Vector3(Extremas.x*Mathf.Sign(transform.position.x),transform.position.y, transform.position.z);
			// Same clamp as for x, keeping the sign through Mathf.Sign: a y of 25 becomes 22 and a
			// y of −30 becomes −22.
			if (Mathf.Abs(transform.position.y) > Extremas.y)
			    transform.position = new Vector3(transform.position.x, Extremas.y*Mathf.Sign(transform.position.y), transform.position.z);

		}
	}
}
