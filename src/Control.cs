/*
 * Runs the in-game session: it keeps satiety and energy as static values that drain over time,
 * keeps the score and triggers level-ups through PlayerData, reads touches for the on-screen
 * joystick and jump button, and drives the pause, resume and quit menu. Every static member
 * reaches the scene through the static field control, which Awake assigns, so Awake must run
 * before any of them. Energy drops in a coroutine and satiety in TicksHealthDown, and either one
 * reaching zero starts the delayed game-over sequence. Update calls UI.ButtonPick with 0 and
 * LateUpdate with 1 each frame, and each button branch clears UI.button and UI.butt once it has
 * acted.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class Control : MonoBehaviour
{
    public const int MAX_SATIETY = 100;
    public const int MAX_ENERGY = 100;

    /// <summary>
    /// Static and only ever set to false inside AddScore, so the first level-up reached after the
    /// program starts updates the level text but shows no panel, sound or ad. Awake does not reset
    /// it.
    /// </summary>
    static bool block = true;
    public GameObject tutorial;
    public AudioClip Butt;
    public AudioClip Toot;

    public TextMesh textHealth;
    public Text coinsText;
    public TextMesh[] textHelp;
    public SpriteRenderer helpSprite;
    public SpriteRenderer deadSprite;
    public GameObject LoseMenu, LevelUp;
    public Text LevelUpText;

    /// <summary>
    /// Static, so the value outlives scene loads. Awake puts it back to MAX_SATIETY, and energy
    /// back to MAX_ENERGY.
    /// </summary>
    static int satiety = MAX_SATIETY;
    static int energy;
    public static int Satiety
    {
        get
        {
            return satiety;
        }
    }

    public static int Energy
    {
        get
        {
            return energy;
        }
        // Values above MAX_ENERGY are stored as MAX_ENERGY, and positive values are stored as
        // given. A zero or negative value sets energy to 0 and calls GameOver only if energy was
        // still positive. For example, at energy 1, Energy-- ends the game; a later Energy-- at 0
        // changes nothing. EnergyHasChanged fires after every assignment, even one that leaves the
        // value unchanged.
        set
        {            
            if (value > MAX_ENERGY)
            {
                energy = MAX_ENERGY;
            }
            else if (value > 0)
            {
                energy = value;
            }
            else if (energy > 0)
            {
                energy = 0;
                GameOver(false);
            }

            if (control.EnergyHasChanged != null)
            {
                control.EnergyHasChanged();
            }
        }
    }

    public void AddEnergy(int energy)
    {
        Energy += energy;
    }

    public Camera GUICam;
    public static bool Pause = false;
    /// <summary>
    /// Accumulator for TicksHealthDown. It is static and Awake does not reset it.
    /// </summary>
    static float tickHealthDown; //time to remove health
    private bool Quit = false;

    public ScreenFader screenFader;
    public GameObject resume;
    public GameObject quit;
    private bool showJoyst = true;
    public GameObject joystick1;
    /// <summary>
    /// Joystick output clamped to ±0.75. x11 and y11 hold the same reading unclamped, which is
    /// where the knob is drawn.
    /// </summary>
    public static float x1 = 0;
    public static float y1 = 0;
    public float x11 = 0;
    public float y11 = 0;
    /// <summary>
    /// Set to true in Update only while a touch is on the joystick. When it is false, LateUpdate
    /// recenters the knob and zeroes x1 and y1.
    /// </summary>
    bool in1 = false;
    public static int score = 0;  //global points    
    public static bool Jump = false;

    /// <summary>
    /// Counts down in Update. The jump sound plays only once it is below zero, and playing it
    /// resets it to 0.8 s.
    /// </summary>
    float timeJumpSoundPlays;
    private Char_TP catScr;


    /// <summary>
    /// Each call adds deltaTime × 30, and satiety drops by one each time the sum passes 40. That is
    /// about 1.33 s of calls per point, so a full 100 empties in roughly 133 s. GameOver runs on
    /// the call that brings satiety to exactly 0.
    /// </summary>
    public static void TicksHealthDown()//health ticks
    {
        tickHealthDown += Time.deltaTime * 30.0f;
        if (tickHealthDown > 40f)
        {
            tickHealthDown = 0;
            satiety -= 1;
            control.textHealth.text = "Health:" + satiety;            
            control.hungerIndicator.Value = satiety / (float)MAX_SATIETY;
            if (satiety == 0)
            {
                GameOver(false);
            }
        }
    }
    
    public static Control control;

    /// <summary>
    /// control is assigned before the indicator and Energy are touched, because the Energy setter
    /// and the indicator updates reach through it. The first Energy set happens before
    /// ChangeEnergyIndicator is attached, so it passes only because the setter checks for null.
    /// </summary>
    void Awake()
    {
        catScr = FindObjectOfType<Char_TP>();
        satiety = MAX_SATIETY;
        control = this;
        control.hungerIndicator.Value = satiety / (float)MAX_SATIETY;

        Energy = MAX_ENERGY;
        control.EnergyHasChanged += ChangeEnergyIndicator;
        StartCoroutine(Cr_EnergyConsume());

        score = PlayerPrefs.GetInt("GoldCurrent", score);

        Pause = false;
        Jump = false;
        Quit = false;
        // GetInt returns 0 when the Help key is absent. The tutorial therefore shows on the first
        // run, and the key is set so it stays hidden afterwards.
        int h = PlayerPrefs.GetInt("Help");
        if (h == 0)
        {
            tutorial.SetActive(true);
            PlayerPrefs.SetInt("Help", 1);
        }
    }

    void ChangeEnergyIndicator()
    {
        control.energyIndicator.Value = Energy / (float)MAX_ENERGY;        
    }

    /// <summary>
    /// Takes one energy point per three seconds of scaled time, so a full 100 lasts about 300 s.
    /// While Pause is set, it yields one frame at a time and does not count down.
    /// </summary>
    IEnumerator Cr_EnergyConsume()
    {
        while (true)
        {
            if (!Pause)
            {
                yield return new WaitForSeconds(3f);
                Energy--;
            }
            else
            {
                yield return null;
            }
        }
    }

    public static void AddSatiety(int aH)
    {
        // Only the upper bound is enforced here.
        satiety += aH;
        if (satiety > MAX_SATIETY)
        {
            satiety = MAX_SATIETY;
        }

        control.textHealth.text = "Health:" + satiety;
        control.hungerIndicator.Value = (float)satiety / MAX_SATIETY;
    }

    /// <summary>
    /// Adds the points, shows and saves the total, then checks for a level-up. This only happens
    /// when PlayerData.missionLevel is 0, and only for a nonzero aH.
    /// </summary>
    public static void AddScore(int aH)
    {
        score += aH;
        control.coinsText.text = score.ToString();
        PlayerData.instance.SaveData();

        if (PlayerData.missionLevel == 0)
        {      
            if(PlayerData.playerLevel == 0)
            {
                PlayerData.playerLevel++;
                PlayerData.instance.SaveData();
            }

            // Integer division gives the threshold of playerLevel × 300. For example, at level 2 a
            // score of 650 gives 650 / 600 = 1, which counts as a level-up.
            if (PlayerData.playerLevel != 0 && (score / (PlayerData.playerLevel * 300) >= 1 && aH != 0))
            {
                // Rereads from PlayerPrefs the values that SaveData has just written.
                PlayerData.instance.LoadData();

                if (block == false)
                {
                    control.LevelUp.SetActive(true);
                    AudioM.PlaySound("level_up");
                    NewAdMob.ad.ShowAd();
                }

                block = false;

                // score / 300 is already integer division. At level 2 with score 1250, the level
                // jumps to 4 and the pre-increment below shows 5. At score 650 it stays 2 and
                // becomes 3.
                if (PlayerData.playerLevel < Mathf.RoundToInt(score / 300))
                {
                    PlayerData.playerLevel = Mathf.RoundToInt(score / 300);
                }

                control.LevelUpText.text = "New Level: " + ++PlayerData.playerLevel;

                PlayerData.instance.SaveData();
            }
        }
    }
    public void AddScores(int score)
    {
        AddScore(score);
    }

    /// <summary>
    /// Plays the catch reaction first. A dog catch adds its own sound and a 1.5 s wait before the
    /// game-over sound and LoseMenu, and the ad follows 2 s later.
    /// </summary>
    IEnumerator DelayGameOver(bool dogCatch)
    { 
        catScr.Catch();
        if (dogCatch)
        {
            AudioM.PlayA("dogCatch");
            yield return new WaitForSeconds(1.5f);              
        }        
        AudioM.PlaySound("game_over");
        LoseMenu.SetActive(true);       
        yield return new WaitForSeconds(2f);  
        NewAdMob.ad.ShowAd();
    }

    /// <summary>
    /// Static entry point used by the Energy setter and TicksHealthDown. It runs the coroutine on
    /// the current control instance.
    /// </summary>
    public static void GameOver(bool isDogCatch)
    {        
        control.StartCoroutine(control.DelayGameOver(isDogCatch));
    }

    /// <summary>
    /// Runs after Update, so it sees in1 as the touch loop left it this frame.
    /// </summary>
    void LateUpdate()
    {
        UI.ButtonPick(GUICam, 1);
        if (!in1)
        {
            joystick1.transform.localPosition = new Vector3(0, 0, joystick1.transform.localPosition.z);
            x1 = 0;
            y1 = 0;
        }
    }

    /// <summary>
    /// After 15 s, hides every help text renderer and the help sprite, and records Help = 1 so the
    /// tutorial is not shown again.
    /// </summary>
    IEnumerator HideHelper()
    {
        yield return new WaitForSeconds(15);
        for (int i = 0; i < textHelp.Length; i++)
        {
            textHelp[i].GetComponent<Renderer>().enabled = false;
        }
        helpSprite.enabled = false;
        PlayerPrefs.SetInt("Help", 1);

    }

    /// <summary>
    /// The touch loop, the toot and pause buttons and the joystick update run only when not paused.
    /// The resume and quit buttons run only while paused.
    /// </summary>
    void Update()
    {
        timeJumpSoundPlays -= Time.deltaTime;
        UI.ButtonPick(GUICam, 0);

        if (!Pause)
        {            
            showJoyst = true;
            in1 = false;
            // showJoyst and in1 start each frame as true and false. Any touch that qualifies
            // changes them.
            foreach (Touch touch in Input.touches)
            {
                if (touch.phase != TouchPhase.Ended && touch.phase != TouchPhase.Canceled)
                {
                    RaycastHit hit;
                    Ray ray = GUICam.ScreenPointToRay(new Vector3(touch.position.x, touch.position.y, -100));
                    Physics.Raycast(ray, out hit);
                    // A touch on the right half of the screen turns off the joystick for this
                    // frame, whether or not the ray hit anything.
                    if (touch.position.x > Screen.width / 2)
                    {
                        showJoyst = false;
                    }
                    // A ray that misses leaves hit.collider null, so the touch is skipped.
                    if (hit.collider == null) continue;
                    if (hit.collider.name == "joystick_11")
                    {
                        // The fixed offsets turn the hit point into the knob's local coordinates.
                        // The game's reading is clamped to ±0.75, while the knob follows the raw
                        // value.
                        x1 = Mathf.Clamp(hit.point.x + 5f, -.75f, .75f);
                        y1 = Mathf.Clamp(hit.point.y + 102f, -.75f, .75f);
                        x11 = hit.point.x + 5f;
                        y11 = hit.point.y + 102f;
                        joystick1.transform.localPosition = new Vector3(x11, y11, joystick1.transform.localPosition.z);
                        in1 = true;
                    }
                    // Jump is set here but not cleared in this class.
                    if (hit.collider.name == "jump_btn")
                    {
                        showJoyst = false;
                        Jump = true;
                        if (timeJumpSoundPlays < 0f)
                        {
                            AudioM.PlaySound("jump_fx");
                            timeJumpSoundPlays = 0.8f;
                        }
                    }
                }
            }

            //toot			
            if (UI.button == "toot_btn" && UI.butt == 1)
            {
                showJoyst = false;
                GetComponent<AudioSource>().PlayOneShot(Toot);
                UI.button = null;
                UI.butt = 0;
            }
            // Pausing sets timeScale to 0, shows the resume and quit buttons and moves them to z
            // -5. Resume moves them back to z 3 and hides them.
            if (UI.button == "pause_btn" && UI.butt == 1)
            {
                showJoyst = false;
                GetComponent<AudioSource>().PlayOneShot(Butt);
                UI.button = null;
                UI.butt = 0;
                Pause = true;
                screenFader.fadeState = ScreenFader.FadeState.Pause;
                resume.transform.position = new Vector3(resume.transform.position.x, resume.transform.position.y, -5);
                quit.transform.position = new Vector3(quit.transform.position.x, quit.transform.position.y, -5);
                resume.GetComponent<Renderer>().enabled = true;
                quit.GetComponent<Renderer>().enabled = true;
                Time.timeScale = 0f;
            }
            // The drag joystick updates only when no touch on the right half, toot, pause or jump
            // used this frame.
            if (showJoyst)
            {
                JoystickTest.joy.UpdateC();
            }
        }
        else
        {
            if (UI.button == "resume_btn" && UI.butt == 1)
            {
                GetComponent<AudioSource>().PlayOneShot(Butt);
                UI.button = null;
                UI.butt = 0;
                Pause = false;
                Time.timeScale = 1f;
                screenFader.fadeState = ScreenFader.FadeState.Out;
                resume.transform.position = new Vector3(resume.transform.position.x, resume.transform.position.y, 3);
                quit.transform.position = new Vector3(quit.transform.position.x, quit.transform.position.y, 3);
                resume.GetComponent<Renderer>().enabled = false;
                quit.GetComponent<Renderer>().enabled = false;
            }
            // Restores timeScale to 1 and starts the fader's In state. The scene change waits for
            // the check below.
            if (UI.button == "quit_btn" && UI.butt == 1)
            {
                GetComponent<AudioSource>().PlayOneShot(Butt);
                UI.button = null;
                UI.butt = 0;
                Quit = true;
                Time.timeScale = 1f;
                resume.transform.position = new Vector3(resume.transform.position.x, resume.transform.position.y, -1);
                quit.transform.position = new Vector3(quit.transform.position.x, quit.transform.position.y, -1);
                screenFader.fadeState = ScreenFader.FadeState.In;
            }
        }
        // This check sits outside the pause branch, so it still fires while Pause is true, as it
        // is after quitting.
        if (screenFader.fadeState == ScreenFader.FadeState.InEnd && Quit == true)
        {
            Quit = false;
            SceneManager.LoadScene("menu");
        }
    }

    /// <summary>
    /// Sets Pause and timeScale and drops any pending button press. Unlike the pause and resume
    /// buttons, it does not move the menu buttons or change the fader.
    /// </summary>
    public void SetPause(bool p)
    {
        if (p)
        {
            Pause = true;
            showJoyst = false;
            UI.button = null;
            UI.butt = 0;
            Pause = true;
            Time.timeScale = 0f;
        }
        else
        {
            UI.button = null;
            UI.butt = 0;
            Pause = false;
            Time.timeScale = 1f;
        }
    }

    [SerializeField]
    private Indicator hpIndicator;
    [SerializeField]
    private Indicator energyIndicator;
    [SerializeField]
    private Indicator hungerIndicator;
    [SerializeField]
    private Indicator waterIndicator;
    /// <summary>
    /// Raised by the Energy setter after every assignment. Awake subscribes ChangeEnergyIndicator
    /// to it.
    /// </summary>
    public Action EnergyHasChanged;
}
