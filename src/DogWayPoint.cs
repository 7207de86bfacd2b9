/*
 * Marks a dog path point with a type, and draws a small cube in its color when selected in the
 * editor.
 */
using UnityEngine;
[DisallowMultipleComponent]
public class DogWayPoint : MonoBehaviour {
	public TypePointDog typePoint;
	public Color color = Color.red;
	Vector3 vSize = new Vector3(0.07f,0.07f,0.07f);
	void OnDrawGizmosSelected()
	{
		Gizmos.color = color;
		Gizmos.DrawCube(transform.position,vSize);
	}
}
