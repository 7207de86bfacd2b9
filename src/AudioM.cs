/*
 * Plays sound effects through the static instance a, which Start sets, so both static methods need
 * Start to have run first. PlayA maps a fixed set of names to dedicated clips. PlaySound looks
 * clips up by asset name in a static dictionary built from clips.
 */
using UnityEngine;
using System.Collections.Generic;

public class AudioM : MonoBehaviour {
	public AudioSource sour,source2;
	public AudioClip dogCatch,mouseDead,catDead,catEat,push,pee,eventSound;
	public AudioClip[] clips;

	public static AudioM a;

	/// <summary>
	/// Static, so it outlives any one instance; a later Start only adds names not already present.
	/// </summary>
	private static Dictionary<string, AudioClip> sounds = new Dictionary<string, AudioClip>();
	private static AudioClip currentClip;

	// Use this for initialization
	void Start () {
		a = this;
		foreach(AudioClip c in clips)
		{
			// With duplicate clip names, the first clip in clips keeps the name.
			if(!sounds.ContainsKey(c.name))
				sounds.Add(c.name,c);
		}
	}
	
	public static void PlayA(string n)
	{
		a.sour.volume = 1;
		if(n == "ratDead"){
			a.sour.PlayOneShot(a.mouseDead);
		}
		if(n == "catDead")
			a.sour.PlayOneShot(a.catDead);
		if(n == "catEat")
			a.sour.PlayOneShot(a.catEat);
		if(n == "dogCatch"){
			a.sour.PlayOneShot(a.dogCatch);
		}
		// Push is the one sound routed to source2, at 0.3 volume scale.
		if(n == "Push")
			a.source2.PlayOneShot(a.push,0.3f);

		if(n == "Pee")
			a.sour.PlayOneShot(a.pee);
		if(n == "eventSound")
			a.sour.PlayOneShot(a.eventSound);
	}

	public static void PlaySound(string sound){
		a. sour.volume = 1f;
		sounds.TryGetValue(sound, out currentClip);
		a.sour.PlayOneShot(currentClip);
	}
}
