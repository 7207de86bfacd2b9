/*
 * Declares an empty plain class, which, not deriving from MonoBehaviour, cannot be attached as a
 * component.
 */
using UnityEngine;

public class StaticData {
}
