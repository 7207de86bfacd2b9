/*
 * Tracks nearby neutral, ally and mission-giver objects through its trigger and hides the get-ally
 * button when one of them leaves. Update runs a cooldown timer that keeps this object's
 * SphereCollider disabled while the timer is positive and turns it back on once the timer reaches
 * zero. When an object with any of the three tags leaves, the stored ally, misObj and allyLover
 * references are cleared.
 */
using UnityEngine;
using UnityEngine.UI;

public class neutralToAlly : MonoBehaviour
{
    // Sprite предметов what we need
    public Sprite herd_sprite;
    public Sprite baby_sprite;

    // Всё что спавнится, чтобы его уничтожать
    public GameObject btnGetAlly;

    GameObject ally;
    GameObject allyLover;
    float timer;
    GameObject misObj;
    public GameObject plGm;
    public GameObject hChild;
    public GameObject textLvl;
    public Transform parent;

    // Box с прогрессом
    public StatisticBox box;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        if (timer > 0)
        {
            timer -= Time.deltaTime;
            // The collider is disabled every frame while the timer runs, so it gives no trigger
            // callbacks during the cooldown. This requires a SphereCollider on the same object.
            GetComponent<SphereCollider>().enabled = false;
        }
        else if (!GetComponent<SphereCollider>().enabled)
        {
            GetComponent<SphereCollider>().enabled = true;
        }
    }

    void OnTriggerEnter(Collider coll)
    {

    }

    void OnTriggerExit(Collider coll)
    {
        if (coll.CompareTag("neutral"))
        {
            ally = null;
            misObj = null;
            allyLover = null;
            btnGetAlly.SetActive(false);
        }

        if (coll.CompareTag("ally"))
        {
            ally = null;
            misObj = null;
            allyLover = null;
            btnGetAlly.SetActive(false);
        }

        if (coll.CompareTag("misGiver"))
        {
            ally = null;
            misObj = null;
            allyLover = null;
            btnGetAlly.SetActive(false);
        }

    }

    public void GetOverHere()
    {

    }
}
