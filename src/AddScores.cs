/*
 * Awards a pickup's score once when a collider tagged Cat enters its trigger. It then plays a
 * sound, shows a yellow "+N" popup, counts a coin for the task controller and schedules Regenerate
 * 240 seconds later to re-enable it.
 */
using UnityEngine;

public class AddScores : MonoBehaviour {

	[SerializeField]
	private int score;
	[SerializeField]
	private bool setInactiveAfterUse;
	bool block;
	public string soundOnHit;

	void OnTriggerEnter(Collider other){
		if(other.transform.tag == "Cat"){
			// block stops repeat entries from scoring again until Regenerate clears it.
			if(!block){
				Control.AddScore(score);
				block = true;
				AudioM.PlaySound("fx");
				if (setInactiveAfterUse)
					gameObject.SetActive (false);
				PopupMoney (score);
				MainConroller.Instance.taskController.IncrementItem(ItemType.Coin);
				Invoke("Regenerate",240);
			}
		}
	}
	void Regenerate ()
	{
		gameObject.SetActive(true);
		block = false;
	}
	void PopupMoney(int scores)
	{
		InGamePopup popup = MainConroller.Instance.pull.Pop("Popup").GetComponent<InGamePopup>();
		popup.Show(gameObject.transform.position,Color.yellow,"+"+scores.ToString(),0);
		popup.transform.Translate(0,0.2f,0,gameObject.transform);
	}
}
