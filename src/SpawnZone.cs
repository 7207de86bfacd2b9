/*
 * When an object with a PlayerController enters this trigger, it pops max_objects random pool
 * entries chosen from allowed_objects_keys and places them at random ground points within
 * spawn_radius. When that object leaves, every spawned object goes back to the pool. It relies on
 * MonoPull.Instance being set before Start runs.
 */
using System.Collections.Generic;
using UnityEngine;

public class SpawnZone : MonoBehaviour {

    private const float _aux_height = 100;
    public int max_objects;
    public float respawn_cd;
    public float activate_radius;
    public float spawn_radius;
    public LayerMask layer_mask;
    public string[] allowed_objects_keys;

    MonoPull pull;
    List<GameObject> objects_spawned;

    void Start() {
        objects_spawned = new List<GameObject>();
        pull = MonoPull.Instance;
    }

    void OnTriggerEnter(Collider trigger) {
        if (trigger.GetComponent<PlayerController>() == null) {
            return;
        }
        // Each entry adds max_objects more objects to objects_spawned; only an exit clears the
        // list.
        for (int i = 0; i < max_objects; ++i) {
            Spawn();
        }
    }

    void OnTriggerExit(Collider trigger) {
        if (trigger.GetComponent<PlayerController>() == null) {
            return;
        }
        Clear();
    }

    void Spawn() {
        Vector3 position = GetRndSpawnPosition();
        GameObject spanwedObject = pull.Pop(GetRndObject());
        spanwedObject.transform.position = position;
        objects_spawned.Add(spanwedObject);
    }

    void Clear() {
        for (int i = 0; i < objects_spawned.Count; ++i) {
            // The keyless Return searches all pools for the object.
            pull.Return(objects_spawned[i]);
        }
        objects_spawned.Clear();
    }

    Vector3 GetRndSpawnPosition() {
        // Calculate random point in circle around Spawn Position
        Vector2 randomPoint = UnityEngine.Random.insideUnitCircle * spawn_radius;
        // The sample starts 100 units above the zone's own height, offset in x and z; with
        // spawn_radius 10 the offset lies inside a disc of radius 10.
        Vector3 aboveSpawnPosition = new Vector3(randomPoint.x, _aux_height, randomPoint.y) + transform.position;

        // Calculate spawn position on terrain
        RaycastHit hit;
        Ray ray = new Ray(aboveSpawnPosition, -Vector3.up);
        // Casts down up to 500 units against layer_mask; on a miss it uses the zone's own height
        // with the same x and z offset.
        if (!Physics.Raycast(ray, out hit, 500.0f, layer_mask)) {
            return new Vector3(randomPoint.x, 0, randomPoint.y) + transform.position;
        }

        return hit.point;
    }

    string GetRndObject() {
        // The int overload of Random.Range excludes the upper bound, so every key is equally
        // likely; an empty array throws on index 0.
        return allowed_objects_keys[UnityEngine.Random.Range(0, allowed_objects_keys.Length)];
    }

    [ContextMenu("AttachToGround")]
    public void AttachToGround() {
        RaycastHit hit;
        Ray ray = new Ray(transform.position, -Vector3.up);
        Ray ray2 = new Ray(transform.position, Vector3.up);
        if (Physics.Raycast(ray, out hit, 3000, layer_mask)) {
            transform.position = hit.point;
        } else if (Physics.Raycast(ray2, out hit, 3000, layer_mask)) {
            transform.position = hit.point;
        }
    }
}
