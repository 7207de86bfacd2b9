/*
 * Puts a movable item back where it started once it has been displaced and the player is not close
 * by, so it can be pushed and scored again.
 */
using UnityEngine;
using System.Collections;

[RequireComponent(typeof(Scores))]
public class ItemRegeneration : MonoBehaviour {

    public float timeForRegeneration = 240f;
    public float regenerateIfPlayerFarThen = 5f;

    Vector3 initialPosition;
    Quaternion initialRotation;

    // Use this for initialization
    void Start () {
        initialPosition = gameObject.transform.position;
        initialRotation = gameObject.transform.rotation;
        StartCoroutine(CheckIfItemBroken());
    }

    /// <summary>
    /// Checks once per timeForRegeneration seconds (240 by default). An item still at its start, or
    /// within regenerateIfPlayerFarThen of the player, waits for the next round.
    /// </summary>
    IEnumerator CheckIfItemBroken()
    {
        while (true)
        {
            yield return new WaitForSeconds(timeForRegeneration);
            if (initialPosition != gameObject.transform.position && DistanceToPlayer() > regenerateIfPlayerFarThen)
            {
                RegenerateItem();
            }
        }
    }

    /// <summary>
    /// Removing the Rigidbody and clearing Scores.block undoes what ObjectPhysics does on contact:
    /// it adds a Rigidbody and blocks repeat scoring.
    /// </summary>
    void RegenerateItem()
    {
        Rigidbody rb = gameObject.GetComponent<Rigidbody>();
        if (rb != null)
        {
            Destroy(rb);
        }
        gameObject.transform.position = initialPosition;
        gameObject.transform.rotation = initialRotation;
        gameObject.GetComponent<Scores>().block = false;
    }

    float DistanceToPlayer()
    {
        return Vector3.Distance(gameObject.transform.position, MainConroller.Instance.player.transform.position);        
    }
}
