using UnityEngine;

/// A mouse drag moves the handle and is reported as a point on the collider, 0 to 1 of its width and
/// height.
public class Draggable : MonoBehaviour {

	public Transform handle;

	void OnMouseDrag() {
		RaycastHit hit;
		if (collider.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition), out hit, 9999.0f)) {
			Bounds bounds = collider.bounds;
			Vector3 point = new Vector3((hit.point.x - bounds.min.x) / bounds.size.x, (hit.point.y - bounds.min.y) / bounds.size.y, 0);
			SetDragPoint(point);
			SendMessage("OnDrag", point);
		}
	}

	void SetDragPoint(Vector3 point) {
		Bounds bounds = collider.bounds;
		handle.position = new Vector3(bounds.min.x + point.x * bounds.size.x, bounds.min.y + point.y * bounds.size.y, handle.position.z);
	}

}
