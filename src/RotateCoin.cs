/*
 * Spins the object around its chosen local axis every frame, scaled by frame time.
 */
using UnityEngine;

public class RotateCoin : MonoBehaviour {
	public  enum whichWayToRotate{AroundX, AroundY, AroundZ};
	public  whichWayToRotate way;
	public float speed=10;
	// Update is called once per frame
	void Update () {
	
		switch (way) {
		case whichWayToRotate.AroundX:{
			// Speed is degrees per second: the default 10 takes 36 seconds per full turn.
			transform.Rotate(Vector3.right * Time.deltaTime * speed);
			break;
		}
		case whichWayToRotate.AroundY:{

			transform.Rotate(Vector3.up * Time.deltaTime * speed);
			break;
		}
		case whichWayToRotate.AroundZ:{
			transform.Rotate(Vector3.forward * Time.deltaTime * speed);
			break;
		}

		}
	
	}
}
