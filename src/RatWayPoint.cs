using UnityEngine;
[DisallowMultipleComponent]
public class RatWayPoint : MonoBehaviour {
	public TypePointRat typePoint;
}
