/*
 * Contract for interactable objects: a kind tag plus access to their MonoBehaviour.
 */
using UnityEngine;
public interface IInterractable {
    InterractableType interractale_type { get; }
    MonoBehaviour GetMB();
}

public enum InterractableType {
    Food,
    Enemy,
    Ally
}
