/*
 * Runs the child PeopleAI agents itself. Every 31st frame it deactivates those farther than 20
 * from the player and reactivates nearer ones. Every frame it calls UpdateC on agents marked on.
 * The on flag changes together with SetActive, so SetActive is called only on a change.
 */
using UnityEngine;

public class Optimiser : MonoBehaviour {
	[HideInInspector]
	private Transform[] childs;
	[HideInInspector]
	private GameObject[] goS;
	public Transform player;
	private PeopleAI[] peopleAI;
	private int timerCheckDist;

	void Start () {
		peopleAI = GetComponentsInChildren<PeopleAI>();
		childs = new Transform[peopleAI.Length];
		goS = new GameObject[peopleAI.Length];
		for(int i=0;i<peopleAI.Length;i++){
			childs[i] = peopleAI[i].transform;
			goS[i] = peopleAI[i].gameObject;
		}
	}
	void Update () {
		timerCheckDist++;
		if(timerCheckDist>30)
		{
			timerCheckDist = 0;
			Vector3 v = player.position;
			for(int i=0;i<childs.Length;i++){
				float dist = Vector2Opti.Distance(v,childs[i].position);
				if(dist>20){
					if(peopleAI[i].on){
						peopleAI[i].on = false;
						goS[i].SetActive(false);
					}
				}
				else{
					if(!peopleAI[i].on){
						peopleAI[i].on = true;
						goS[i].SetActive(true);
					}
				}
			}
		}
		for(int i=0;i<peopleAI.Length;i++){
			if(peopleAI[i].on)
				peopleAI[i].UpdateC();
		}
	}
}
