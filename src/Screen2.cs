/*
 * Mission select screen. Either mission button plays a click, records the mission number and
 * starts the fader's In state with its text. Once the fader reaches InEnd, the matching level
 * scene set in the inspector is loaded.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Screen2 : MonoBehaviour
{
    public AudioClip Butt;
    public ScreenFader screenFader;
    public Camera GUICam;

    [SerializeField]
    private string level1Name;
    [SerializeField]
    private string level2Name;

    /// <summary>
    /// Static so the choice is still readable after the scene changes, as Screen3 does. 0 means no
    /// mission has been chosen.
    /// </summary>
    public static int mission = 0;

    void LateUpdate()
    {
        UI.ButtonPick(GUICam, 1);
    }

    void Update()
    {
        UI.ButtonPick(GUICam, 0);

        if (UI.button == "mission_select1")
        {
            if (UI.butt == 1)
            {
                GetComponent<AudioSource>().PlayOneShot(Butt);
                UI.button = null;
                UI.butt = 0;
                mission = 1;
                screenFader.fadeState = ScreenFader.FadeState.In;
                screenFader.textOn = true;
            }
        }
        else
        if (UI.button == "mission_select2" && UI.butt == 1)
        {
            GetComponent<AudioSource>().PlayOneShot(Butt);
            UI.button = null;
            UI.butt = 0;
            mission = 2;
            screenFader.fadeState = ScreenFader.FadeState.In;
            screenFader.textOn = true;
        }


        // The scene loads only after the fade has finished. Update polls this each frame instead
        // of subscribing to the fader.
        if (screenFader.fadeState == ScreenFader.FadeState.InEnd && mission != 0)
        {
            if (mission == 1)
            {
                SceneManager.LoadScene(level1Name);
            }
            else if (mission == 2)
            {              
                 SceneManager.LoadScene(level2Name);              
            }
        }
    }    
}
