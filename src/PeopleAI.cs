/*
 * Moves a person along a looped path of child points, stepped by UpdateC from an outside caller,
 * since the class has no Update. Every 300 ticks a random pick chooses between walking forward,
 * walking back or, after a delay, standing. Push tilts the person and slides them forward, freezes
 * the animator, and after about 200 ticks restores their height and forward walking. The Animator
 * integer switch is 1 while walking and 0 while standing or pushed.
 */
using UnityEngine;

public class PeopleAI : MonoBehaviour {

	public Transform path;
	public Vector3[] points;
	public string MG;
	public int indexStart;
	private int indexEnd;
	private Transform myTr;
	private Animator animator;
	
	public enum StateAI{
		Forw = 0,
		Back = 1,
		Stay = 2,
		Push = 3
	};public StateAI stateAI;
	
	public float speed = 1;
	public float smoothRot = 1;
	
	private Vector3 vPosCur;
	private Vector3 vTarget;
	private int timeDelayRandom;
	private int timerDelayStay;
	private bool startTickDelay;
	private int timerPush;
	private bool push;
	private float yPosTemp;
	public float randPath = 1.3f;
	[HideInInspector]
	public bool on = true;
	bool randState = true;
	// Use this for initialization
	void Start () {
		animator = GetComponent<Animator>();
		myTr = transform;
		vPosCur = myTr.position;
		Transform[] childs = path.GetComponentsInChildren<Transform>();
		// GetComponentsInChildren also returns path itself at index 0, hence the Length-1 and i+1.
		// With 5 children, points holds 5 and indexEnd is 5.
		points = new Vector3[childs.Length-1];
		indexEnd = childs.Length-1;
		for(int i=0;i<points.Length;i++){
			points[i] = childs[i+1].transform.position;
			float dist = Vector2Opti.Distance(points[i],vPosCur);
			// The start becomes the last point within 5 of the spawn; if none is that close, the
			// Inspector value stays.
			if(dist<5)
				indexStart = i;
		}
		vTarget = points[indexStart];
		animator.SetInteger("switch",1);
		animator.speed = 0.7f;
		stateAI = StateAI.Forw;
	}

	void OnEnable()
	{
		if(!animator)
			animator = GetComponent<Animator>();
		// Restores the walking pose when Optimiser reactivates the object mid-walk.
		if(stateAI == StateAI.Forw || stateAI == StateAI.Back)
			animator.SetInteger("switch",1);
	}
		
	public void UpdateC () {
		if(stateAI == StateAI.Forw || stateAI == StateAI.Back)
		{
			vPosCur = myTr.position;
			myTr.position = Vector3.MoveTowards(myTr.position,vTarget,Time.deltaTime * speed);
			Vector3 direction = vTarget - vPosCur;
			Quaternion rotation = Quaternion.LookRotation(direction);
			// Zeroing x and z keeps only rotation about the vertical axis, so the person stays
			// upright.
			rotation.x = 0;
			rotation.z = 0;
			myTr.rotation = Quaternion.RotateTowards(myTr.rotation, rotation,Time.deltaTime * smoothRot);
		}
		if(stateAI == StateAI.Forw)
		{
			if(myTr.position == vTarget)
			{
				indexStart++;
				// indexEnd equals points.Length, so this wraps to the first point.
				if(indexStart == indexEnd){
					indexStart = 0;
				}
				// Each target is shifted sideways by up to randPath either way; forward targets
				// are also lowered by 0.05.
				vTarget = points[indexStart]+transform.right*(Random.Range(-randPath,randPath));
				vTarget.y-=0.05f;
			}
		}
		if(stateAI == StateAI.Back)
		{
			if(myTr.position == vTarget)
			{
				indexStart--;
				if(indexStart < 0){
					// Walking back wraps from the first point to the last.
					indexStart = indexEnd-1;
				}
				vTarget = points[indexStart]+transform.right*(Random.Range(-randPath,randPath));
			}
		}
		
		Tick();
	}
	
	void Tick()
	{
		if(!push)
		{
			timeDelayRandom++;
			if(timeDelayRandom>=300)
			{
				timeDelayRandom = 0;
				RandomState();
			}
			
			if(startTickDelay)
			{
				timerDelayStay++;
				// A stand pick waits 31 ticks before DelayStay runs.
				if(timerDelayStay>30)
				{
					startTickDelay = false;
					timerDelayStay = 0;
					DelayStay();
				}
			}
		}
		
		if(push)
		{
			timerPush++;
			// Ticks 1 to 14 tilt at 190 degrees per second about the left axis and slide forward.
			// At tick 16 the animator is disabled to hold the pose.
			if(timerPush<15)
			{
				animator.SetInteger("switch",0);
				myTr.eulerAngles+=Vector3.left*190*Time.deltaTime;
				myTr.position+=myTr.forward*Time.deltaTime;
			}

			if(timerPush==16)
				animator.enabled = false;
			
			if(timerPush>200)
			{
				timerPush = 0;
				push = false;
				animator.enabled = true;
				animator.SetInteger("switch",1);
				animator.speed = 0.7f;
				stateAI = StateAI.Forw;
				// Restores the height saved in Push, undoing the fall's vertical drift.
				myTr.position = new Vector3(myTr.position.x,yPosTemp,myTr.position.z);
			}
		}
	}
	
	void RandomState()
	{
		// r is 0 to 29: 0 to 14 walks forward (50%), 15 to 24 walks back, 25 to 29 starts the
		// delayed stand.
		int r = Random.Range(0,30);
		animator.SetInteger("switch",1);
		animator.speed = 0.7f;
		if(r<15)
		{
			stateAI = StateAI.Forw;
		}
		if(r>14&&r<25)
		{
			stateAI = StateAI.Back;
		}
		if(r>24 && r< 30){
			startTickDelay = true;
		}
	}
	
	void DelayStay()
	{
		// Integer Random.Range(-1,1) gives only -1 or 0, so the target shifts at most one unit on
		// x and z; Stay then stops movement in UpdateC.
		vTarget = vTarget + new Vector3(Random.Range(-1,1),0,Random.Range(-1,1));
		stateAI = StateAI.Stay;
		animator.SetInteger("switch",0);
		animator.speed = 1;
	}
	
	public void Push()
	{
		// Only the first push plays MG's sound, adds 20 to the score and saves the height. Repeat
		// pushes during the fall only reassert the state.
		if(!push){
			AudioM.PlayA(MG);
			Control.score+=20;
			yPosTemp = myTr.position.y;
		}
		push = true;
		stateAI = StateAI.Push;
		animator.SetInteger("switch",0);
	}
}
