/*
 * While a Cat-tagged collider stays in this trigger, asks the scene's Dog to check line of sight,
 * unless it is already chasing or returning.
 */
using UnityEngine;

public class DogViewZone : MonoBehaviour {
	private Dog dog;
	void Start () {
		dog = GameObject.FindObjectOfType<Dog>();
	}
	void OnTriggerStay(Collider other)
	{
		if(!dog.follow && !dog.backToMove)
			if(other.tag == "Cat")
				dog.CheckLineCast();
	}
}
