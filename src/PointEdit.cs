/*
 * Holds editor point-placement settings as fields only, with no behavior of its own.
 */
using UnityEngine;

public class PointEdit : MonoBehaviour {
	public bool start;
	public int currIndex;
	public GameObject point;
	public GameObject pointParent;
}
