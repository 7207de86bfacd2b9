/*
 * Knocks the player down when it enters this car's trigger: the player is replaced by a body
 * prefab plus a splash effect, and the body receives the respawn pose recorded by Char_TP.
 */
using UnityEngine;

public class CarHit : MonoBehaviour 
{
	public Restart rest;
	public Char_TP charTP;
	private bool hit;
	private int t;
	
	void Awake()
	{
		hit = false;
		t = 0;
	}
	
	void FixedUpdate()
	{
		if(hit)
		{
			// After a hit, triggers are ignored until t passes 50, about 51 further physics steps.
			if(t > 50)
			{
				hit = false;
				t = 0;
			}
			else
			{
				t++;
			}
		}
	}
	void OnTriggerEnter(Collider other) {
		if(!hit)
		{
			if(other.name == "PLAYER") 
			{
				// The prefab is loaded from Resources under the name PLAYER1 and given the
				// player's pose; renaming it PLAYER makes it match the name check again.
				GameObject body = (GameObject)Instantiate(Resources.Load(other.name+"1", typeof(GameObject)));
				body.transform.position = other.transform.position;
				body.transform.eulerAngles = other.transform.eulerAngles;
				body.name = "PLAYER";
				charTP = other.GetComponent<Char_TP>();
				rest = body.GetComponent<Restart>();
				rest.reP = charTP.charPositionVector;
				rest.reR = charTP.charRotationVector;
				rest.objname = body.name;
				GameObject blood = (GameObject)Instantiate(Resources.Load("WhiteBlood", typeof(GameObject)));
				blood.transform.position = other.transform.position;
				blood.transform.eulerAngles = other.transform.eulerAngles;
				blood.transform.parent = body.transform;
				Destroy(other.gameObject);
				hit = true;
			}
		}
	}
}
