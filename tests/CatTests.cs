using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class CatTests : GameTest
{
    static readonly Vector3 P = new Vector3(300, 200, 0);

    static Level Play(int mission)
    {
        Level l = Level.Build(mission);
        l.Activate();
        Engine.Frame(0.02f);
        return l;
    }

    // Presses the mouse at P, or drags the held mouse to P + (x, y), then runs frames.
    static void Stick(float x, float y, int frames = 2)
    {
        // Presses only while the button is up, so later calls move the same drag to a new offset;
        // the frame in between runs with the mouse still at P, so the drag begins there.
        if (!Input.GetMouseButton(0))
        {
            Input.mousePosition = P;
            Input.SetMouseButton(0, true);
            Engine.Frame(0.02f);
        }
        Input.mousePosition = P + new Vector3(x, y, 0);
        Frames(frames);
    }

    // A one-frame touch on a HUD button, or that many pixels beside it.
    static void Touch(Level l, string button, float dx = 0, float dy = 0)
    {
        Vector3 p = l.ScreenPoint(button);
        // A Began touch lasting one 0.02 s frame, then cleared so the next frame sees none.
        Input.touches = new[] { new Touch { position = new Vector2(p.x + dx, p.y + dy), phase = TouchPhase.Began } };
        Engine.Frame(0.02f);
        Input.touches = new Touch[0];
    }

    static float Fill(string indicator)
    {
        return GameObject.Find(indicator + "Fill").GetComponent<Image>().fillAmount;
    }

    [Fact]
    public void Job07_CatControl()
    {
        Level l = Play(1);
        Transform t = l.player.transform;
        Animator a = l.cat.animator;
        AudioSource s = l.player.GetComponent<AudioSource>();
        // A 90 px upward drag is full forward: 10 frames of 0.02 s move the cat 0.2 along z, 1
        // unit per second, with switch 2 and pitch 2.
        Stick(0, 90);
        float z = t.position.z;
        Frames(10);
        Assert.Equal(0.2f, t.position.z - z, 3);
        Assert.Equal(2, a.GetInteger("switch"));
        Assert.Equal(2f, s.pitch);
        // The drag to (45, 22.5) turns the cat 1 degree in one 0.02 s frame, 50 degrees per
        // second, at switch 1 and pitch 1.2.
        Stick(45, 22.5f);
        float y = t.eulerAngles.y;
        Engine.Frame(0.02f);
        Assert.Equal(1f, t.eulerAngles.y - y, 3);
        Assert.Equal(1, a.GetInteger("switch"));
        Assert.Equal(1.2f, s.pitch);
        Stick(0, -22.5f);
        z = t.position.z;
        Engine.Frame(0.02f);
        Assert.True(t.position.z < z);
        Assert.Equal(0.8f, s.pitch);
        JoystickTest.Off();
        Stick(0, 90);
        z = t.position.z;
        Engine.Frame(0.02f);
        Assert.Equal(z, t.position.z);
        Assert.Equal(0, a.GetInteger("switch"));
        JoystickTest.On();
        // At energy 50 the full drag moves 0.01 per frame, half the 0.02 at full energy; one frame
        // runs first so the new energy is in effect before z is read.
        Control.Energy = 50;
        Engine.Frame(0.02f);
        z = t.position.z;
        Engine.Frame(0.02f);
        Assert.Equal(0.01f, t.position.z - z, 3);
        Input.SetMouseButton(0, false);
        Frames(2);
        Assert.Equal(0, a.GetInteger("switch"));
        l.physics.eat = true;
        Engine.Frame(0.02f);
        Assert.Equal(6, a.GetInteger("switch"));
        Transform knob = l.control.joystick1.transform;
        Touch(l, "joystick_11");
        Assert.Equal("(0.00, 0.00)", new Vector2(Control.x1, Control.y1).ToString());
        Assert.Equal("(-5.00, -102.00, 0.00)", knob.position.ToString());
        // Pixels per world unit of the GUI camera, since orthographicSize is half its visible
        // height; a tap 0.3 and -0.2 units off the centre gives those axes and that knob offset,
        // and the next touchless frame zeroes both.
        float pixels = Screen.height / (2 * l.guiCam.orthographicSize);
        Touch(l, "joystick_11", 0.3f * pixels, -0.2f * pixels);
        Assert.Equal("(0.30, -0.20)", new Vector2(Control.x1, Control.y1).ToString());
        Assert.Equal("(0.30, -0.20, 0.00)", knob.localPosition.ToString());
        Engine.Frame(0.02f);
        Assert.Equal("(0.00, 0.00)", new Vector2(Control.x1, Control.y1).ToString());
        Assert.Equal("(0.00, 0.00, 0.00)", knob.localPosition.ToString());
        Printed();
        Touch(l, "joystick_11", 0, 3 * pixels);
        Assert.Equal("", Printed());
        Touch(l, "jump_btn");
        Assert.Equal("sound: jump_fx\n", Printed());
    }

    [Fact]
    public void CatJump_SpaceAndTouchButtons()
    {
        Level l = Play(1);
        Animator a = l.cat.animator;
        Rigidbody r = l.player.GetComponent<Rigidbody>();
        // Pressing Space for one frame while driving forward makes the cat jump. It first gains
        // upward and forward velocity, is above 0.1 with switch 3 after 20 frames, and is back at
        // y 0 with switch 0 after 30 more.
        Stick(0, 90);
        Input.SetKey(KeyCode.Space, true);
        Engine.Frame(0.02f);
        Input.SetKey(KeyCode.Space, false);
        Input.SetMouseButton(0, false);
        Engine.Frame(0.02f);
        Assert.True(r.velocity.y > 0 && r.velocity.z > 0);
        Frames(20);
        Assert.True(l.player.transform.position.y > 0.1f);
        Assert.Equal(3, a.GetInteger("switch"));
        Frames(30);
        Assert.Equal(0f, l.player.transform.position.y, 3);
        Assert.Equal(0, a.GetInteger("switch"));
        Printed();
        Touch(l, "jump_btn");
        Assert.Equal("sound: jump_fx\n", Printed());
        Engine.Frame(0.02f);
        Assert.Equal(3, a.GetInteger("switch"));
    }

    [Fact]
    public void CatMeows_Every30To60Seconds()
    {
        Level l = new Level();
        l.Sounds();
        l.Add<JoystickTest>("Joystick");
        GameObject cat = l.Go("Player");
        cat.AddComponent<Animator>();
        cat.AddComponent<AudioSource>();
        cat.AddComponent<ObjectPhysics>();
        cat.AddComponent<Char_TP>();
        l.Activate();
        // 29 one-second frames stay silent, 60 seconds hold exactly one meow, and the next 60 hold
        // at least one more.
        Frames(29, 1f);
        Assert.Equal("", Printed());
        Frames(31, 1f);
        Assert.Equal("sound: meow\n", Printed());
        Frames(60, 1f);
        Assert.Contains("sound: meow", Printed());
    }

    [Fact]
    public void Job08_Survival()
    {
        Level l = Play(1);
        // Running 31 frames of 0.1 s drops health and the hunger fill to 98 and 0.98, and energy
        // and its fill to 99 and 0.99.
        Stick(0, 90, 0);
        Frames(31, 0.1f);
        Assert.Equal("Health:98", l.control.textHealth.text);
        Assert.Equal(0.98f, Fill("HungerIndicator"), 3);
        Assert.Equal(99, Control.Energy);
        Assert.Equal(0.99f, Fill("EnergyIndicator"), 3);
        Input.SetMouseButton(0, false);
        Control.Energy = 20;
        Engine.Frame(0.02f);
        Assert.Equal(0.2f, Fill("EnergyIndicator"), 3);
        Assert.Equal("You need to rest", GameObject.Find("MessageText").GetComponent<Text>().text);
        // After losing 97 satiety, 1.5 s more running empties it, catches the cat and shows the
        // lose menu with game_over; the ad line follows 2.1 s later.
        Control.AddSatiety(-97);
        Printed();
        Stick(0, 90, 0);
        Frames(15, 0.1f);
        Assert.Equal(0, Control.Satiety);
        Assert.True(l.cat.isCatch);
        Assert.True(l.control.LoseMenu.activeSelf);
        Assert.Equal("sound: game_over\n", Printed());
        Frames(21, 0.1f);
        Assert.Contains("ad: an ad would show", Printed());
    }

    [Fact]
    public void EnergyZero_EndsGameWithSatietyLeft()
    {
        Level l = Play(1);
        // Idling 15 s on energy 1 ends the game with satiety still 100.
        Control.Energy = 1;
        Printed();
        Frames(150, 0.1f);
        Assert.Equal(100, Control.Satiety);
        Assert.True(l.cat.isCatch);
        Assert.True(l.control.LoseMenu.activeSelf);
        Assert.Equal("sound: game_over\nad: an ad would show\n", Printed());
    }

    [Fact]
    public void Job09_PauseMenu()
    {
        Level l = Play(1);
        Renderer resume = l.control.resume.GetComponent<Renderer>(), quit = l.control.quit.GetComponent<Renderer>();
        Printed();
        // Pausing stops time and shows resume and quit; 250 paused frames leave energy at 100.
        Click(l, "pause_btn");
        Assert.Equal(0f, Time.timeScale);
        Assert.Equal(ScreenFader.FadeState.Pause, l.fader.fadeState);
        Assert.True(resume.enabled && quit.enabled);
        Frames(250);
        Assert.Equal(100, Control.Energy);
        Click(l, "resume_btn");
        Assert.Equal(1f, Time.timeScale);
        Assert.Equal(ScreenFader.FadeState.Out, l.fader.fadeState);
        Assert.False(resume.enabled || quit.enabled);
        Click(l, "toot_btn");
        Assert.Equal("sound: button\nsound: button\nsound: toot\n", Printed());
        Click(l, "pause_btn");
        Click(l, "quit_btn");
        Frames(30);
        Assert.Equal("menu", SceneManager.GetActiveScene().name);
        Assert.False(l.player);
        Assert.True(PlayerData.instance);
    }

    [Fact]
    public void Job15_ScoreAndPlayerLevel()
    {
        Level l = Play(0);
        Printed();
        // At 350 coins in total the level is 2 with no popup or output; at 650 it is 3, with the
        // popup, level_up and an ad.
        Control.AddScore(100);
        Assert.Equal("100", l.control.coinsText.text);
        Assert.Equal(100, PlayerPrefs.GetInt("GoldCurrent"));
        Control.AddScore(250);
        Assert.Equal(2, PlayerPrefs.GetInt("PlayerLevel"));
        Assert.False(l.control.LevelUp.activeSelf);
        Assert.Equal("", Printed());
        Control.AddScore(300);
        Assert.True(l.control.LevelUp.activeSelf);
        Assert.Equal("New Level: 3", l.control.LevelUpText.text);
        Assert.Equal("sound: level_up\nad: an ad would show\n", Printed());
        Assert.Equal(3, PlayerPrefs.GetInt("PlayerLevel"));
    }

    [Fact]
    public void AddScore_LevelThresholds()
    {
        Level l = Play(0);
        // 299 coins keep level 1 and 300 give level 2. At 1200 the popup reads 5, one level per
        // 300 coins, but with missionLevel 1 a further 600 raise coins to 1800 and leave the level
        // at 5.
        Control.AddScore(299);
        Assert.Equal(1, PlayerData.playerLevel);
        Control.AddScore(1);
        Assert.Equal(2, PlayerData.playerLevel);
        Control.AddScore(900);
        Assert.Equal("New Level: 5", l.control.LevelUpText.text);
        PlayerData.missionLevel = 1;
        Control.AddScore(600);
        Assert.Equal("1800", l.control.coinsText.text);
        Assert.Equal(5, PlayerData.playerLevel);
    }
}
