/*
 * Shows the sleep button while the cat stays in a CatSleep trigger with energy below 95, and hides
 * it on exit. Sleep plays the animation and sound and pops up the missing energy, MAX_ENERGY minus
 * Energy, without changing energy here.
 */
using UnityEngine;

public class CatSleep : MonoBehaviour {
	public GameObject sleepButton;
	Char_TP playerController;
	void Start()
	{
		playerController = GameObject.Find("Player").GetComponent<Char_TP>();
	}
	void OnTriggerStay(Collider other)
	{
		if (other.transform.tag == "CatSleep" && Control.Energy<95)
			sleepButton.SetActive(true);
		else if(other.transform.tag == "CatSleep")
			sleepButton.SetActive(false);
	}
	void OnTriggerExit(Collider other)
	{
		sleepButton.SetActive(false);
	}
	public void Sleep()
	{
		playerController.animator.SetTrigger("Sleep");
		AudioM.PlaySound("sleep");
		InGamePopup popup = MainConroller.Instance.pull.Pop("Popup").GetComponent<InGamePopup>();
		popup.Show(gameObject.transform.position,Color.blue,"+"+(Control.MAX_ENERGY-Control.Energy).ToString(),0);
		popup.transform.Translate(0,0.3f,0.3f,gameObject.transform);

	}
}
