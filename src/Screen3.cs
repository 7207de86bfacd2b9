/*
 * Confirmation screen. Start swaps the gameplay music for the intro music. back_bt fades out to
 * the menu scene, and ok_bt fades out to the Game scene when Screen2.mission is 2.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Screen3 : MonoBehaviour
{
    public AudioClip Butt;
    public ScreenFader screenFader;
    public Camera GUICam;

    bool back;
    bool ok;

    void Start()
    {
        GameObject musObj = GameObject.Find("Music_play");
        if (musObj != null)
        {
            Destroy(musObj);
        }

        // The spawned object is named Music_intro so this Find locates it on later visits and does
        // not spawn a second one.
        musObj = GameObject.Find("Music_intro");
        
         if (musObj == null)
        {
            musObj = (GameObject)Instantiate(Resources.Load("Music_intro", typeof(GameObject)));
            musObj.transform.position = Vector3.zero;
            musObj.name = "Music_intro";
        }
    }

    void LateUpdate()
    {
        UI.ButtonPick(GUICam, 1);
    }

    void Update()
    {
        UI.ButtonPick(GUICam, 0);
        if (UI.button == "back_bt")
        {
            if (UI.butt == 1)
            {
                GetComponent<AudioSource>().PlayOneShot(Butt);
                UI.button = null;
                UI.butt = 0;
                back = true;
                screenFader.fadeState = ScreenFader.FadeState.In;
             
            }
        }
        else
        if (UI.button == "ok_bt" && UI.butt == 1)
        {
            GetComponent<AudioSource>().PlayOneShot(Butt);
            UI.button = null;
            UI.butt = 0;
            ok = true;
            screenFader.fadeState = ScreenFader.FadeState.In;
            screenFader.textOn = true;
        }


        if (screenFader.fadeState == ScreenFader.FadeState.InEnd && back == true)
        {
            SceneManager.LoadScene("menu");
        }
        else if (screenFader.fadeState == ScreenFader.FadeState.InEnd && ok == true)
        {

            // Only mission 2 leads anywhere from here. With any other value, the fade ends and no
            // scene is loaded.
            if (Screen2.mission == 2)
            {
                SceneManager.LoadScene("Game");
            }  
        }
    }
}
