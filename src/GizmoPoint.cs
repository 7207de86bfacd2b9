/*
 * Draws a sphere of radius 0.05 at this object when selected in the editor.
 */
using UnityEngine;

public class GizmoPoint : MonoBehaviour {
	public Color color = Color.red;
	void OnDrawGizmosSelected()
	{
		Gizmos.color = color;
		Gizmos.DrawSphere(transform.position,0.05f);
	}
}
