/*
 * Pulls a SmoothFollow camera in while something on the Default layer blocks the ray to the
 * player, and eases it back out when the view is clear.
 */
using UnityEngine;

public class CameraZoom : MonoBehaviour {
	UnityStandardAssets.Utility.SmoothFollow sf;
	float timeLag;
	bool moveCloser;
	bool raycastHit;
	void Start()
	{
		sf = transform.gameObject.GetComponent<UnityStandardAssets.Utility.SmoothFollow>();
		timeLag = 0;
		moveCloser = true;
	}
	void FixedUpdate()
	{
		Vector3 playerDir = MainConroller.Instance.player.transform.position - transform.position;
		timeLag+=Time.deltaTime;
		raycastHit = Physics.Raycast(transform.position,playerDir,playerDir.magnitude,1<<LayerMask.NameToLayer("Default"));
		if(raycastHit)
		{
			// moveCloser holds the current direction. Moving the same way repeats every step, but
			// switching waits until timeLag passes 0.3 s, so a flickering hit does not make the
			// camera jitter.
			if(moveCloser || timeLag>0.3f)
			{
				moveCloser = true;
				timeLag = 0;
				// Each step moves 1% of the gap, e.g. 0.87 becomes 0.8653.
				sf.distance = Mathf.Lerp(sf.distance,0.4f,0.01f);
			}
		}
		if(!raycastHit){
			if(timeLag>0.3f||!moveCloser){
				moveCloser = false;
				timeLag = 0;
				sf.distance = Mathf.Lerp(sf.distance,0.87f,0.01f);
			}
		}
	}
}
