/*
 * Acts as a button whose press is detected through its local scale. A change from the starting
 * scale plays Screen2's click sound, and the return to that scale opens a store search link.
 */
using UnityEngine;


public class MoreGames : MonoBehaviour
{
    private Screen2 scr2;
    private Transform myTr;
    private Vector3 tempScale;
    private int eventDown;

    void Start()
    {
        myTr = transform;
        scr2 = FindObjectOfType<Screen2>(); 
         myTr.position = new Vector3(-3.79f, 3.02f , -0.58f);
        tempScale = myTr.localScale;
    }

    void Update()
    {
        if (myTr.localScale != tempScale && eventDown == 0)
        {
            eventDown = 1;
            scr2.GetComponent<AudioSource>().PlayOneShot(scr2.Butt);
        }

        if (eventDown == 1 && myTr.localScale == tempScale)
        {
            eventDown = 0;
            Application.OpenURL("market://search?q=pub:Sample+Publisher");
        }
    }
}
