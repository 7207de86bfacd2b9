/*
 * Shows a floating text label at a world point that keeps facing the main camera, rises at a set
 * speed, fades out and then goes back to the pool under the "Popup" key.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class InGamePopup : MonoBehaviour {

    public TextMesh text;
    public float TTL;
    public float speed;
    public float fade_time = 1;
    Color color;
    float special_ttl;

    public void Show(Vector3 point, Color col, string val, float ttl = 0) {
        gameObject.SetActive(true);
        transform.position = point;
        text.color = col;
        text.text = val;
        color = col;
        // A ttl of zero falls back to the TTL field, so a zero lifetime cannot be requested.
        special_ttl = ttl == 0 ? TTL : ttl;
        StartCoroutine("cr_Flash");
        text.GetComponent<Renderer>().sortingOrder = 10;
    }


    IEnumerator cr_Flash() {
        float t = 0;
        Color col = color;
        while(t < special_ttl) {
            yield return null;
            transform.LookAt(Camera.main.transform);
            transform.rotation = Quaternion.Euler(0, transform.eulerAngles.y + 180, 0);
            t += Time.deltaTime;
            transform.Translate(0, speed * Time.deltaTime, 0);
            // Alpha stays 1 until the last fade_time seconds and then falls linearly; with
            // special_ttl 3 and fade_time 1, at t 2.5 alpha is 0.5.
            col.a = t < special_ttl - fade_time ? 1: (special_ttl - t) / fade_time;
            text.color = col;
        }
        MonoPull.Instance.Return(gameObject, "Popup");
    }
}
