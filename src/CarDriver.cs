/*
 * Drives a car past scene objects named point0, point1 and so on, in rising order, looping back to
 * the first.
 */
using UnityEngine;

public class CarDriver : MonoBehaviour 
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
		// Two passes: FindScale counts consecutive waypoints to size path, then FindPath fills it;
		// the first missing number ends the route.
		i = 0;
		FindScale();
		path = new Vector3[i];
		i = 0;
		FindPath();
		i = start;
	}
	
	void FindScale()
	{
		GameObject point = GameObject.Find("point"+i);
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
		GameObject point = GameObject.Find("point"+i);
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
			if(i == path.Length)
			{
				i = 0;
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
		// Only the waypoint currently aimed at advances the index, so passing any other waypoint
		// has no effect.
		if(other.name == "point"+i)
		{
			i++;
		}
	}
}
