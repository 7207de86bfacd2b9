/*
 * When used, hides this object's mesh, disables its collider and clears its tag for time seconds,
 * then restores all three.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class water_barrel : MonoBehaviour {

    public bool global_water;
    public int time = 30;
    public bool enable = true;

    public void Use() {
        enable = false;
        StartCoroutine("wait");
    }

    IEnumerator wait() {
        MeshRenderer mesh = GetComponent<MeshRenderer>();
        Collider col = GetComponent<Collider>();
        mesh.enabled = false;
        col.enabled = false;
        tag = "Untagged";
        yield return new WaitForSeconds(time);
        mesh.enabled = true;
        col.enabled = true;
        // The restored tag is always "water", whatever tag the object had before.
        tag = "water";
    }
}
