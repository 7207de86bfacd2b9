/*
 * Picks GUI elements by raycasting from a given camera at the mouse or touch points, and stores
 * the result in static fields other scripts read. ButtonPick must be called repeatedly, since
 * press and release are found by comparing calls. Only the mouse path records the hit name and
 * coordinates.
 */
using UnityEngine;

public class UI : MonoBehaviour
{
    /// <summary>
    /// Name of the collider under the mouse; null once a release has been consumed.
    /// </summary>
    public static string button = null;
    public static int Click = 0x0;
    /// <summary>
    /// Trace: a press over a collider sets Click to 1; the first released call sets butt to 1 and
    /// Click to 0; the next released call clears butt and button, so butt is 1 for one call only.
    /// </summary>
    public static int butt = 0x0;
    /// <summary>
    /// x, y are the hit point; x1, y1 the position of the hit collider's transform.
    /// </summary>
    public static float x, y, x1, y1;
    public static bool TouchPad;

    void Awake()
    {
        // Resets the shared flag, so input goes through the mouse branch until something sets
        // TouchPad.
        TouchPad = false;
    }

    public static void ButtonPick(Camera GUICam, int mode)
    {
        if (TouchPad)
        {
            switch (mode)
            {
                case 0:
                    // Each unfinished touch can set Click, and an ended or canceled touch runs the
                    // release logic, so with several fingers the touches act in array order.
                    foreach (Touch fingerObject in Input.touches)
                    {
                        if (fingerObject.phase != TouchPhase.Ended && fingerObject.phase != TouchPhase.Canceled)
                        {
                            RaycastHit hit;
                            Ray ray = GUICam.ScreenPointToRay(new Vector3(fingerObject.position.x,
                                                                                fingerObject.position.y,
                                                                                -100));

                            Physics.Raycast(ray, out hit);
                            if (hit.collider != null && UI.Click == 0)
                            {
                                UI.Click = 1;
                            }
                        }
                        else
                        {
                            if (UI.Click == 1)
                            {
                                UI.butt = 1;
                                UI.Click = 0;
                            }
                            else
                            {
                                UI.button = null;
                                UI.butt = 0;
                            }
                        }
                    }
                    break;
                case 1:
                    break;
            }
        }
        else
        {
            switch (mode)
            {
                case 0:
                    if (Input.GetMouseButton(0))
                    {
                        RaycastHit hit;
                        Ray ray = GUICam.ScreenPointToRay(new Vector3(Input.mousePosition.x,
                                                                            Input.mousePosition.y,
                                                                            -100));

                        Physics.Raycast(ray, out hit);
                        if (hit.collider != null)
                        {
                            UI.x = hit.point.x;
                            UI.y = hit.point.y;
                            UI.x1 = hit.collider.transform.position.x;
                            UI.y1 = hit.collider.transform.position.y;
                            UI.button = hit.collider.name;
                            if (UI.Click == 0)
                            {
                                UI.Click = 1;
                            }
                        }
                    }
                    else
                    {
                        if (UI.Click == 1)
                        {
                            UI.butt = 1;
                            UI.Click = 0;
                        }
                        else
                        {
                            UI.button = null;
                            UI.butt = 0;
                        }
                    }
                    break;
                // Any other mode only tracks the point under the mouse, pressed or not, without
                // changing the click state.
                default:
                    RaycastHit hit1;
                    Ray ray1 = GUICam.ScreenPointToRay(new Vector3(Input.mousePosition.x,
                                                                        Input.mousePosition.y,
                                                                        -100));

                    Physics.Raycast(ray1, out hit1);
                    UI.x = hit1.point.x;
                    UI.y = hit1.point.y;
                    break;
            }
        }
    }
}
