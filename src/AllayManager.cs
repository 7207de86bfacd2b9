/*
 * Holds references for returning allies to a start point. Its death coroutine waits 1.3 seconds,
 * then moves every object in allys to StartPos.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class AllayManager : MonoBehaviour
{
    GameObject[] allys;

    public Transform StartPos;
    public GameObject hChild;

    private void Start()
    {
    }

    private void Update()
    {

    }

    IEnumerator death()
    {
        yield return new WaitForSeconds(1.3f);
        foreach (GameObject ally in allys)
        {
            ally.transform.position = StartPos.position;
        }
    }
}
