/*
 * Steps every Rat in the scene through UpdateC each frame, skipping those switched off. Every 91
 * frames it switches on active rats within 12 of the cat, switches off the rest and remembers the
 * ones left on. On a separate timer it sets a target volume from the nearest remembered rat, and
 * the AudioSource eases toward that volume each frame.
 */
using UnityEngine;
using System.Collections.Generic;

public class RatOptimizer : MonoBehaviour 
{
	public Transform cat;
	private Rat[] rats;
	private Transform[] tRats;
	private int ticksCheckDist;
	private float tickSound;
	private AudioSource audioS;

	private float volumeDist = 0.7f;
	List<Transform> listActiveRat = new List<Transform>(20);
	void Start () {
		rats = FindObjectsOfType<Rat>();
		tRats = new Transform[rats.Length];
		for(int i=0;i<rats.Length;i++){
			tRats[i] = rats[i].transform;
		}
		audioS = GetComponent<AudioSource>();
	}
	void Update () {
		for(int i=0;i<rats.Length;i++){
			if(rats[i].on)
				rats[i].UpdateC();
		}
		Ticks();
		audioS.volume = Mathf.Lerp(audioS.volume,volumeDist,OptiClass.timeDelta*4);
	}
	void Ticks()
	{
		ticksCheckDist++;
		if(ticksCheckDist>90)
		{
			ticksCheckDist = 0;
			listActiveRat.Clear();
			Vector3 cP = cat.position;
			for(int i=0;i<rats.Length;i++)
			{
				float dist = Vector2Opti.Distance(tRats[i].position,cP);
				if(dist<12 && tRats[i].gameObject.activeSelf)
				{
					rats[i].On();
					listActiveRat.Add(tRats[i]);
				}else
					rats[i].Off();
			}
		}

		tickSound+=OptiClass.timeDelta*30;
		if(tickSound>30)
		{
			tickSound = 0;
			Vector3 cP = cat.position;
			float dist = 5;
			// Starting at 5 means rats no nearer than 5 leave distMin at 5, which gives zero
			// volume.
			float distMin = 5;
			for(int i=0;i<listActiveRat.Count;i++)
			{
				dist = Vector2Opti.Distance(listActiveRat[i].position,cP);
				if(distMin > dist)
					distMin = dist;
			}
			if(listActiveRat.Count > 0)
				volumeDist = ((1-(distMin/5.0f))/1.5f);
			else
				volumeDist = 0;
		}
	}
}
