/*
 * Follows the object named PLAYER. It copies the position, eases 8% toward the player's rotation
 * each frame, and keeps only the yaw.
 */
using UnityEngine;

public class MainCam : MonoBehaviour
{
    public GameObject target;

    void Update()
    {
        if (target == null)
        {
            target = GameObject.Find("PLAYER");
        }
        transform.position = target.transform.position;
        transform.rotation = Quaternion.Slerp(transform.rotation, target.transform.rotation, 0.08f);
        transform.eulerAngles = new Vector3(0, transform.eulerAngles.y, 0);
    }
}
