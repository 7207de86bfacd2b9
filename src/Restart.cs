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
            e.transform.position = new Vector3(reP.x, reP.y, reP.z);
            e.transform.eulerAngles = new Vector3(reR.x, reR.y, reR.z);
            e.name = objname;
            Destroy(gameObject);
        }
    }
}
