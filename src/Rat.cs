/*
 * Moves a rat along a path of RatWayPoint children, stepped by RatOptimizer through UpdateC.
 * Normally it shuttles between the two HelpMain points with a random pace at each stop, checking
 * for the cat every 11 ticks. If the cat is within 1.3 it flees toward one path end, waits there,
 * then resumes. Periodically it also checks for the cat within 0.4; then it adds satiety, plays a
 * sound and deactivates itself.
 */
using UnityEngine;
using System.Collections.Generic;

[RequireComponent(typeof(Animation))]
public class Rat : MonoBehaviour {
	#region FIELDs :)
	public Transform path;
	public Transform cat;
	public int indexStart;
	private int indexEnd;

	Vector3 help1;
	Vector3 help2;

	public int indexH1;
	public int indexH2;

	public float speed = 1;
	public float smoothRot = 1;

	/// <summary>
	/// Holds every RatWayPoint position in hierarchy order; indexH1 and indexH2 index into it.
	/// </summary>
	List<Vector3> listPointAll = new List<Vector3>(100);
	
	private Transform myTr;
	private Animation animScr;


	private bool dead;
	private float tickCheckEat;

	private Vector3 vPosCur;
	private Vector3 vTarget;
	
	private bool normal = true;
	public bool moveForw = true;
	public bool dangerMoveForw = true;

	private bool ratStop;
	private int tickWaitStopRat;
	private int tickCheckCat;
	private bool waitNoCat;
	public int tickWaitNoCat = 0;
	public bool on = true;
	#endregion
	void Start () {
		myTr = transform;
		animScr = GetComponent<Animation>();

		speed = 0.3f;
		smoothRot = 230f;
		Transform[] childs = path.GetComponentsInChildren<Transform>();
		for(int i = 0; i < childs.Length; i++)
		{
			RatWayPoint rwp = childs[i].GetComponent<RatWayPoint>();
			if(rwp)
			{
				Vector3 pos = childs[i].transform.position;
				if(rwp.typePoint == TypePointRat.HelpMain)
				{
					// help1 takes the first HelpMain point while its x is still 0; any later
					// HelpMain overwrites help2, so the last one wins.
					if(help1.x == 0)
					{
						help1 = pos;
						indexH1 = listPointAll.Count;
					}else
					{
						help2 = pos;
						indexH2 = listPointAll.Count;
					}
				}
				listPointAll.Add(pos);
			}
		}
		indexEnd = listPointAll.Count;
		vTarget = listPointAll[indexStart];
	}
	public void On()
	{
		on = true;
		animScr.enabled = true;
	}
	public void Off()
	{
		on = false;
		animScr.enabled = false;
	}
	public void UpdateC () {
		if(!dead)
		{
			if(normal)
			{
				Normal();
			}else
			{
				Danger();
			}
			CheckCatEat();
		}
	}

	void CheckCatEat()
	{
		// The sum grows by OptiClass.timeDelta*30 per update, and the eat check runs each time it
		// exceeds 5.
		tickCheckEat+=OptiClass.timeDelta*30;
		if(tickCheckEat>5)
		{
			tickCheckEat = 0;
			float dist = Vector3.Distance(myTr.position,cat.position);
			// Uses full 3D distance, unlike the other cat checks.
			if(dist<0.4f)
			{
				Control.AddSatiety(5);
				AudioM.PlaySound("mouse_die");
				dead = true;
				// dead stops UpdateC, and the inactive object fails RatOptimizer's activeSelf
				// test, so it is switched off on the next scan.
				MainConroller.Instance.taskController.CurrentMouse++;
				gameObject.SetActive(false);
			}
		}
	}
	
	void Normal ()
	{
		if(speed != 0)
		{
			vPosCur = myTr.position;
			myTr.position = Vector3.MoveTowards(myTr.position,vTarget,OptiClass.timeDelta * speed);
			Vector3 direction = vTarget - vPosCur;
			Quaternion rotation = Quaternion.LookRotation(direction);
			myTr.rotation = Quaternion.RotateTowards(myTr.rotation, rotation, OptiClass.timeDelta * smoothRot);
		}

		if(moveForw)
		{
			if(myTr.position == vTarget)
			{
				indexStart++;
				// With indexH1 2 and indexH2 6, the rat targets 3, 4, 5, then turns back to 4, 3,
				// then 4, 5 again; neither HelpMain point is ever a target.
				if(indexStart == indexH2)
				{
					indexStart = indexH2-2;
					moveForw = false;
				}
				vTarget = listPointAll[indexStart]+transform.right*Random.Range(-0.06f,0.06f);
				// Pace changes only strictly between the help points.
				if(indexStart < indexH2&&indexStart>indexH1)
				{
					RandomMove();
				}
			}
		}else
		{
			if(myTr.position == vTarget)
			{
				indexStart--;
				if(indexStart == indexH1)
				{
					indexStart = indexH1+2;
					moveForw = true;
				}
				vTarget = listPointAll[indexStart];
				if(indexStart < indexH2&&indexStart>indexH1)
				{
					RandomMove();
				}
			}
		}
		Ticks();
	}

	void Ticks()
	{
		if(ratStop)
		{
			tickWaitStopRat++;
			// After 200 idle ticks the rat walks on at 0.2.
			if(tickWaitStopRat >= 200)
			{
				tickWaitStopRat = 0;
				ratStop = false;
				speed = 0.2f;
				animScr.CrossFade("walk");
			}
		}

		tickCheckCat++;
		if(tickCheckCat > 10)
		{
			tickCheckCat = 0;
			// Cat checks run only strictly between the help points.
			if(indexStart < indexH2&&indexStart>indexH1)
				CheckCat();
		}
	}

	void CheckCat()
	{
		float distCat = Vector2Opti.Distance(myTr.position,cat.position);
		if(distCat < 1.3f)
		{
			float distHelp = Vector2Opti.Distance(myTr.position,help1);
			float distCatHelp = Vector2Opti.Distance(cat.position,help1);
			// If the rat is closer to help1 than the cat is, it runs toward lower indices and
			// retargets the previous point at once. Otherwise it keeps its target and runs
			// forward. Clearing normal switches to Danger on the next update.
			if(distHelp < distCatHelp)
			{
				dangerMoveForw = false;
				speed = 1.3f;
				animScr.CrossFade("run");
				vTarget = listPointAll[indexStart-1];
			}else
			{
				dangerMoveForw = true;
				speed = 1.3f;
				animScr.CrossFade("run");
			}
			normal = false;
		}
	}

	void RandomMove()
	{
		// r is 0, 1 or 2, giving walk at 0.2, run at 0.3, or idle with ratStop so Ticks resumes
		// walking.
		int r = Random.Range(0,3);
		if(r==0)
		{
			speed = 0.2f;
			animScr.CrossFade("walk");
		}
		if(r==1)
		{
			speed = 0.3f;
			animScr.CrossFade("run");
		}
		if(r==2)
		{
			speed = 0;
			animScr.CrossFade("idle");
			ratStop = true;
		}
	}

	void Danger ()
	{
		if(speed != 0)
		{
			vPosCur = myTr.position;
			myTr.position = Vector3.MoveTowards(myTr.position,vTarget,OptiClass.timeDelta * speed);
			Vector3 direction = vTarget - vPosCur;
			Quaternion rotation = Quaternion.LookRotation(direction);
			myTr.rotation = Quaternion.RotateTowards(myTr.rotation, rotation, OptiClass.timeDelta * smoothRot);
		}
		
		if(dangerMoveForw)
		{
			if(myTr.position == vTarget)
			{
				indexStart++;
				// At the path end the rat idles on the last point and starts waiting.
				if(indexStart == indexEnd)
				{
					speed = 0;
					animScr.CrossFade("idle");
					indexStart = indexEnd-1;
					waitNoCat = true;
				}
				vTarget = listPointAll[indexStart] + transform.right*Random.Range(-0.1f,0.1f);
			}
		}else
		{
			if(myTr.position == vTarget)
			{
				indexStart--;
				// At the path start it idles on point 0 and waits.
				if(indexStart == -1)
				{
					speed = 0;
					animScr.CrossFade("idle");
					indexStart = 0;
					waitNoCat = true;
				}
				vTarget = listPointAll[indexStart];
			}
		}
		TicksDanger();
	}

	void TicksDanger()
	{
		if(waitNoCat)
		{
			tickWaitNoCat++;
			// After 151 waiting ticks it returns to normal mode at 0.8, heading opposite to the
			// way it fled.
			if(tickWaitNoCat > 150)
			{
				waitNoCat = false;
				tickWaitNoCat = 0;
				normal = true;
				moveForw = !dangerMoveForw;
				speed = 0.8f;
				animScr.CrossFade("run");
			}
		}
	}
}
