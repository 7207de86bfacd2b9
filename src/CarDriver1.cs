/*
 * Drives a car along objects named 1point0, 1point1 and so on in falling order, from start down to
 * 1point0 and then back to the last.
 */
using UnityEngine;

public class CarDriver1 : MonoBehaviour 
{
	public GameObject car1; 
	public GameObject car2; 
	public float speedMove;
	public float speedRotation;
	public int start;
	public Vector3[] path;
	private int i;
	
	void Start()
	{
		i = 0;
		FindScale();
		path = new Vector3[i];
		i = 0;
		FindPath();
		i = start;
	}
	
	void FindScale()
	{
		GameObject point = GameObject.Find("1point"+i);
		if(point != null)
		{
			i++;
			FindScale();
		}
		else
		{
			return;
		}
	}
	
	void FindPath()
	{
		GameObject point = GameObject.Find("1point"+i);
		if(point != null)
		{
			path[i]=point.transform.position;
			i++;
			FindPath();
		}
		else
		{
			return;
		}
	}
	
	void FixedUpdate(){
		if(!Control.Pause){
			if(i < 0)
			{
				// On the wrapping step LookAt is skipped, so the car keeps its previous heading
				// for that step.
				i = path.Length - 1;
			}
			else
			{
				 car1.transform.LookAt(path[i]);
			}
			car1.transform.position += car1.transform.forward * speedMove;
			car2 .transform.localPosition = car1.transform.localPosition;
			car2.transform.rotation = Quaternion.Slerp(car2.transform.rotation, car1.transform.rotation, speedRotation);
		}
	}
	
	
	void OnTriggerEnter(Collider other)
	{
		if(other.name == "1point"+i)
		{
			// Reaching the aimed-at waypoint steps to the lower index; going below zero wraps in
			// FixedUpdate.
			i--;
		}
	}
}
