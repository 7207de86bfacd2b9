/*
 * Completes the linked task when a matching object enters this trigger.
 */
using UnityEngine;

public class CheckDynamicItemPresence: MonoBehaviour {

    public TaskController taskController;
    public ItemType typeOfDynamicObj;
    public string tagName;

	void  OnTriggerEnter(Collider other){

		    // && binds tighter than ||, so a tagName match alone is enough, with no Dynamic tag
		    // needed.
		    if(other.tag == "Dynamic" && other.gameObject.GetComponent<Scores>().itemType == typeOfDynamicObj || other.tag == tagName){

                taskController.CompleteMission();

            }
		
	}
}
