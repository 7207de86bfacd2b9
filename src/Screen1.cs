/*
 * Title screen. Pressing play_bt plays a click and starts the fader's In state. The fader's
 * state-change event then loads the menu scene once it reports InEnd.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Screen1 : MonoBehaviour
{
    public AudioClip buttonClickSound;
    public ScreenFader screenFader;
    public Camera guiCam;
    
    bool play = false;

    void Start()
    {
        // The handler runs on every fader state change. The play flag keeps an InEnd that the
        // button did not cause from loading the menu.
        screenFader.StateHasChanged += ScreenFaderChangeStateHandler;
    }

    void ScreenFaderChangeStateHandler(ScreenFader.FadeState state)
    {
        if (state == ScreenFader.FadeState.InEnd && play == true)
        {
            SceneManager.LoadScene("menu");
        }
    }

    void LateUpdate()
    {
        UI.ButtonPick(guiCam, 1);               
    }

    void Update()
    {
        UI.ButtonPick(guiCam, 0);

        if (UI.button == "play_bt" && UI.butt == 1)
        {
            GetComponent<AudioSource>().PlayOneShot(buttonClickSound);
            UI.button = null;
            UI.butt = 0;
            play = true;
            screenFader.SetState(ScreenFader.FadeState.In);
        }
    }
}
