/*
 * Holds a CameraZoom reference and defines Unity's visibility callbacks with empty bodies.
 */
using UnityEngine;

public class ZoomOnBecomeInvisible : MonoBehaviour {

    public CameraZoom camera;

    void OnBecameVisible () {

    }

    void OnBecameInvisible () {

    }
}
