/*
 * When the player enters this character's trigger, it is replaced by a body prefab named after it
 * plus 1, with a splash effect, and the character is removed.
 */
using UnityEngine;

public class CharHit : MonoBehaviour 
{
	public Respavn res;
	private Vector3 reP,reR;
	
	void Start()
	{
		// Captured once at start, so the body is told to respawn at the original spot, not where
		// the hit happened.
		reP = transform.position;
		reR = transform.eulerAngles;
	}
	void OnTriggerEnter(Collider other) 
	{
		if(other.name == "PLAYER") 
		{
			GameObject body = (GameObject)Instantiate(Resources.Load(name+"1", typeof(GameObject)));
			body.transform.position = transform.position;
			body.transform.eulerAngles = transform.eulerAngles;
			res = body.GetComponent<Respavn>();
			res.reP = reP;
			res.reR = reR;
			res.objname = name;
			
			GameObject blood = (GameObject)Instantiate(Resources.Load("WhiteBlood", typeof(GameObject)));
			blood.transform.position = new Vector3(transform.position.x, transform.position.y+1.6f, transform.position.z);
			blood.transform.eulerAngles = transform.eulerAngles;
			blood.transform.parent = body.transform;
			Destroy(gameObject);
		}
	}
}
