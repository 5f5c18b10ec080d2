/*
 * Draws a three-unit gizmo ray along the object's forward direction.
 */
using UnityEngine;

public class Vis : MonoBehaviour {
	void OnDrawGizmos() {
		Gizmos.DrawRay(
			transform.position, 
			transform.forward * 3
			);
	}
}
