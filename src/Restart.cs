/*
 * Counts fixed updates, and on the 101st it loads the objname prefab from Resources, places and
 * rotates it at reP and reR, renames it, and destroys its own object.
 */
using UnityEngine;

public class Restart : MonoBehaviour
{
    public Vector3 reP;
    public Vector3 reR;
    public string objname;
    int t;

    void Awake()
    {
        t = 0;
    }

    void FixedUpdate()
    {
        t++;
        if (t > 100)
        {
            GameObject e = (GameObject)Instantiate(Resources.Load(objname, typeof(GameObject)));
            e.transform.position = reP;
            e.transform.eulerAngles = reR;
            e.name = objname;
            Destroy(gameObject);
        }
    }
}
