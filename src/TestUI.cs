/*
 * Declares an empty Unity component that can be attached but adds no behaviour.
 */
using UnityEngine;

public class TestUI : MonoBehaviour {
}
