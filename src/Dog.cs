/*
 * Drives a patrolling dog around a waypoint loop taken from pathOut, picking a random walk, run or
 * idle pace at each point. When a linecast reaches the player, it chases a trail of recorded
 * player positions, and coming within 0.5 ends the game. If the cat climbs above y 0.6, the dog
 * walks the reversed trail back and resumes its patrol where it left off. Update also fades the
 * dog's audio with distance to the player.
 */
using UnityEngine;
using System.Collections.Generic;
[RequireComponent(typeof(Animation))]
public class Dog : MonoBehaviour {
	#region Fild's
	public Transform pathOut;
	public Transform pathHouse;
	public Transform player;
	public float speed = 1;
	public float smoothRot = 1;

	private Transform myTr;
	private Animation animScr;

	private int indexStart;
	private Vector3[] vPointsOut;
	private Vector3[] vPointsHouse;
	private Vector3 vPosCur;
	private Vector3 vTarget;

	private bool move = true;
	private bool inHouse;

	public bool follow;
	public bool backToMove;
	/// <summary>
	/// CheckLineCast seeds the chase trail and TicksFollow appends to it; BackToMove walks it
	/// reversed and then clears it.
	/// </summary>
	public List<Vector3> listPointToCat = new List<Vector3>();

	private bool dogStop;
	private int tickWaitStopDog;
	private bool gameOver;

	private AudioSource audioS;

	private int tickMextPoint;
	private int tempIndex;
	#endregion

	void Start () {
		animScr = GetComponent<Animation>();
		myTr = transform;
		audioS = GetComponent<AudioSource>();
		// Point order is the order GetComponentsInChildren returns, so the hierarchy under pathOut
		// sets the patrol order.
		DogWayPoint[] childs = pathOut.GetComponentsInChildren<DogWayPoint>();
		vPointsOut = new Vector3[childs.Length];
		for (int i=0;i<vPointsOut.Length;i++)
						vPointsOut[i] = childs[i].transform.position; 

		childs = pathHouse.GetComponentsInChildren<DogWayPoint>();
		vPointsHouse = new Vector3[childs.Length];
		for (int i=0;i<vPointsHouse.Length;i++)
			vPointsHouse[i] = childs[i].transform.position;
	 
		indexStart = 0;
		// pathOut needs at least one DogWayPoint, or this index throws.
		vTarget = vPointsOut[indexStart];
		RandomMove();
	}
	void Update ()
	{
		if(!gameOver)
		{
			if(move)
			{
				Move();
				Ticks();
			}
			if(follow)
				FollowCat();
			if(backToMove)
				BackToMove();
		}else
		{
			animScr.CrossFade("attack");
			animScr["attack"].speed = 1;
		}

		float dist = Vector2Opti.Distance(myTr.position,player.position);
		// Volume falls linearly to zero at 7 units, e.g. dist 3.5 gives 0.5.
		if(dist<7)
		{
			audioS.volume=(1-(dist/7));
		}
		else
		{
			audioS.volume=0;
		}
	}

	void Move()
	{
		if(speed > 0)
		{
			if(!inHouse)
			{
				vPosCur = myTr.position;
				myTr.position = Vector3.MoveTowards(myTr.position,vTarget,OptiClass.timeDelta * speed);
				Vector3 direction = vTarget - vPosCur;
				Quaternion rotation = Quaternion.LookRotation(direction);
				myTr.rotation = Quaternion.RotateTowards(myTr.rotation, rotation, OptiClass.timeDelta * smoothRot);
				// MoveTowards lands exactly on the target once within one step, so exact equality
				// detects arrival.
				if(myTr.position == vTarget)
				{
					indexStart++;
					// Wrapping to 0 makes the outside path a closed loop.
					if(indexStart == vPointsOut.Length)
					{
						indexStart = 0;
					}
					vTarget = vPointsOut[indexStart];
					RandomInHouse();
				}
			}else
			{
				vPosCur = myTr.position;
				myTr.position =  Vector3.MoveTowards(myTr.position,vTarget,OptiClass.timeDelta * speed);
				Vector3 direction = vTarget - vPosCur;
				Quaternion rotation = Quaternion.LookRotation(direction);
				myTr.rotation = Quaternion.RotateTowards(myTr.rotation, rotation, OptiClass.timeDelta * smoothRot);
				if(myTr.position == vTarget)
				{
					indexStart++;
					// With 4 house points, arriving while the index is 2 bumps it to 3, which
					// sends the dog back outside to vPointsOut[0].
					if(indexStart == vPointsHouse.Length-1)
					{
						indexStart = 0;
						inHouse = false;
						vTarget = vPointsOut[indexStart];
					}
					if(inHouse)
					{
						RandomMove();
						vTarget = vPointsHouse[indexStart];
					}
				}
			}
		}
	}

	void Ticks()
	{
		if(dogStop)
		{
			tickWaitStopDog++;
			// Counts Update calls, so the idle pause lasts 200 frames (about 3.3 s at 60 fps)
			// before the dog walks on at 0.5.
			if(tickWaitStopDog >= 200)
			{
				tickWaitStopDog = 0;
				dogStop = false;
				speed = 0.5f;
				animScr.CrossFade("walk");
			}
		}
	}

	void RandomInHouse()
	{
		int r = Random.Range(0,4);
		if(r>-1)
		{
			RandomMove();
		}else
		{
			inHouse = true;
			indexStart = 0;
			vTarget = vPointsHouse[indexStart];
			speed = 1;
			animScr.CrossFade("run");
		}
	}

	void RandomMove()
	{
		// r is 0, 1 or 2, giving walk at 0.5, run at 1, or idle at 0 with dogStop set so Ticks
		// resumes walking later.
		int r = Random.Range(0,3);
		if(r==0)
		{
			speed = 0.5f;
			animScr.CrossFade("walk");
		}
		if(r==1)
		{
			speed = 1.0f;
			animScr.CrossFade("run");
		}
		if(r==2)
		{
			speed = 0f;
			animScr.CrossFade("idle");
			dogStop = true;
		}
	}

	void FollowCat ()
	{
		// Clearing move each frame keeps Move and Ticks from running during the chase.
		move = false;
		vPosCur = myTr.position;
		myTr.position =  Vector3.MoveTowards(myTr.position,vTarget,OptiClass.timeDelta * speed);
		Vector3 direction = vTarget - vPosCur;
		Quaternion rotation = Quaternion.LookRotation(direction);
		myTr.rotation = Quaternion.RotateTowards(myTr.rotation, rotation, OptiClass.timeDelta * smoothRot);
		if(myTr.position == vTarget)
		{
			indexStart++;
			// Clamping holds the dog on the newest trail point until TicksFollow adds another.
			if(indexStart == listPointToCat.Count)
			{
				indexStart = listPointToCat.Count-1;
			}
			vTarget = listPointToCat[indexStart];
		}
		float dist = Vector2Opti.Distance(myTr.position,player.position);
		// Catching sets gameOver, which freezes Update into the attack animation.
		if(dist<0.5f)
		{
			gameOver = true;
			follow = false;
			speed = 0;
			direction = player.position - myTr.position;
			rotation = Quaternion.LookRotation(direction);
			myTr.rotation = rotation;
			Control.GameOver(true);
		}
		if(player.position.y>0.6f && !gameOver)
		{
			follow = false;
			backToMove = true;
			speed = 1;
			animScr.CrossFade("run");
			animScr["run"].speed = 1;
			// Reversing puts the newest point first, so the dog retraces the chase back toward
			// where it started.
			listPointToCat.Reverse();
			indexStart = 0;
			vTarget = listPointToCat[indexStart];
		}

		TicksFollow();
	}
	void TicksFollow()
	{
		tickMextPoint++;
		// Records the player every 11th frame, and only below y 0.4, so raised positions never
		// enter the trail.
		if(tickMextPoint>10)
		{
			if(player.position.y<0.4f)
				listPointToCat.Add(player.position);
			tickMextPoint = 0;
		}
	}

	public void CheckLineCast()
	{
		RaycastHit hit;
		// Starts half a unit above the dog. Only a first hit named Player starts the chase, and
		// tempIndex saves the patrol index for BackToMove.
		if(Physics.Linecast(myTr.position+Vector3.up/2,player.position,out hit))
		{
			if(hit.transform.name=="Player")
			{
				move = false;
				follow = true;
				speed = 1.5f;
				animScr.CrossFade("run");
				animScr["run"].speed = 1.5f;
				listPointToCat.Add(player.position);
				tempIndex = indexStart;
				indexStart = 0;
				vTarget = listPointToCat[0];
			}
		}
	}

	void BackToMove ()
	{
		vPosCur = myTr.position;
		myTr.position =  Vector3.MoveTowards(myTr.position,vTarget,Time.deltaTime * speed);
		Vector3 direction = vTarget - vPosCur;
		Quaternion rotation = Quaternion.LookRotation(direction);
		myTr.rotation = Quaternion.RotateTowards(myTr.rotation, rotation,Time.deltaTime * smoothRot);
		if(myTr.position == vTarget)
		{
			indexStart++;
			// Trail finished: restore the saved index on whichever path the dog was on, clear the
			// trail and pick a new pace.
			if(indexStart == listPointToCat.Count)
			{
				listPointToCat.Clear();
				backToMove = false;
				indexStart = tempIndex;
				move = true;
				if(!inHouse)
				{
					vTarget = vPointsOut[indexStart];
				}else
				{
					vTarget = vPointsHouse[indexStart];
				}
				RandomMove();
			}
			// After the reset above, backToMove is false, so the cleared list is not indexed.
			if(backToMove)
				vTarget = listPointToCat[indexStart];
		}
	}
}
