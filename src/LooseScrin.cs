/*
 * MonoBehaviour whose Start and Update methods are both empty, so it does nothing.
 */
using UnityEngine;

public class LooseScrin : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
}
