/*
 * Drives the menu screens in test scenes built here. Scene lays out a GUI camera, named buttons
 * and a transparent ScreenFader, Make attaches a screen script wired to them, and Click presses a
 * button with the mouse. Menu builds a MenuController with fifteen level buttons, and Grid turns
 * their state into one letter per level. Each test then checks the sounds printed, the fader's
 * state and which scene ends up active.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class MenuTests : GameTest
{
    // A menu scene: orthographic GUI camera, button colliders and a clear ScreenFader.
    static Level Scene(params string[] buttons)
    {
        Level l = new Level();
        // The GUI camera sits at y -100, away from the game world, with an orthographic size of 1.
        l.guiCam = Level.At(l.Go("GUICamera"), 0, -100, -10).AddComponent<Camera>();
        l.guiCam.orthographic = true;
        l.guiCam.orthographicSize = 1;
        // Buttons are placed one unit apart starting at x -1, so two buttons sit at -1 and 0.
        for (int i = 0; i < buttons.Length; i++)
            l.Button(buttons[i], i - 1, 0);
        l.fader = l.Add<ScreenFader>("ScreenFader");
        l.fader.overlay = l.fader.gameObject.AddComponent<Image>();
        // The overlay starts with alpha 0, so nothing is faded before a test starts a fade.
        l.fader.overlay.color = new Color(0, 0, 0, 0);
        l.fader.loadingText = l.Go("LoadingText", l.fader.transform);
        // The loading text starts hidden; Job02 expects it shown once a mission is picked.
        l.fader.loadingText.SetActive(false);
        return l;
    }

    static T Make<T>(Level l) where T : MonoBehaviour
    {
        T s = l.Add<T>(typeof(T).Name);
        s.gameObject.AddComponent<AudioSource>();
        bool one = s is Screen1;
        // Screen1 names its click-sound and camera fields differently from the other screens, so
        // each is set by name with the matching spelling.
        Level.Set(s, one ? "buttonClickSound" : "Butt", Level.Clip("button"));
        Level.Set(s, one ? "guiCam" : "GUICam", l.guiCam);
        Level.Set(s, "screenFader", l.fader);
        return s;
    }

    static string SceneName()
    {
        return SceneManager.GetActiveScene().name;
    }

    static MenuController Menu()
    {
        Level l = new Level();
        l.AddRoot<PlayerData>("PlayerData");
        MenuController m = l.Add<MenuController>("Menu");
        m.lvl_opened = new Sprite();
        m.lvl_completed = new Sprite();
        m.levelsContainer = l.Go("Levels");
        m.levelsContainer.SetActive(false);
        // All fifteen buttons start locked, and each gets an Image so Grid can tell opened from
        // completed by its sprite.
        m.lvl_buttons = Enumerable.Range(0, 15).Select(i => l.Add<Button>("lvl" + i, m.levelsContainer.transform)).ToArray();
        foreach (Button b in m.lvl_buttons)
        {
            b.interactable = false;
            b.gameObject.AddComponent<Image>();
        }
        // Activating and running one frame lets the controller's start-up code run before a test
        // calls into it.
        l.Activate();
        Frames(1);
        return m;
    }

    // One letter a level button: c completed, o opened, - locked.
    static string Grid(MenuController m)
    {
        // Interactability is checked first, so a locked button reads '-' whatever sprite it shows.
        return string.Concat(m.lvl_buttons.Select(b => !b.interactable ? "-" : b.GetComponent<Image>().sprite == m.lvl_opened ? "o" : "c"));
    }

    [Fact]
    public void Job01_TitleScreen()
    {
        Level l = Scene("play_bt");
        Make<Screen1>(l);
        l.Activate();
        // Click itself runs two frames. After 20 more frames (0.44 s) the scene is unchanged, and
        // after 10 more (0.64 s) menu is loaded. This fits the overlay reaching full alpha after
        // 0.5 s at the rate Job06 measures.
        Click(l, "play_bt");
        Assert.Equal("sound: button\n", Printed());
        Assert.Equal(ScreenFader.FadeState.In, l.fader.fadeState);
        Frames(20);
        Assert.Equal("", SceneName());
        Frames(10);
        Assert.Equal("menu", SceneName());
    }

    [Fact]
    public void Job02_MissionSelect()
    {
        // Both mission buttons are checked, each on a fresh scene: mission 1 leads to level1Name
        // and mission 2 to level2Name.
        for (int m = 1; m <= 2; m++)
        {
            Level l = Scene("mission_select1", "mission_select2");
            Screen2 s = Make<Screen2>(l);
            Level.Set(s, "level1Name", "house");
            Level.Set(s, "level2Name", "Game");
            l.Activate();
            Click(l, "mission_select" + m);
            Frames(1);
            Assert.Equal(m, Screen2.mission);
            Assert.True(l.fader.loadingText.activeSelf);
            Assert.Equal("sound: button\n", Printed());
            Frames(30);
            Assert.Equal(m == 1 ? "house" : "Game", SceneName());
        }
    }

    [Fact]
    public void Job03_MissionInfo()
    {
        // The intro music is registered in Resources under Music_intro while inactive, so all its
        // components are added before it runs.
        GameObject music = new GameObject("IntroMusic");
        music.SetActive(false);
        music.AddComponent<AudioSource>();
        music.AddComponent<ON>();
        Resources.Add("Music_intro", music);
        music.SetActive(true);
        // With mission 2 chosen, ok leads to the Game scene and back leads to menu.
        Screen2.mission = 2;
        foreach (string b in new[] { "back_bt", "ok_bt" })
        {
            Level l = Scene("back_bt", "ok_bt");
            Make<Screen3>(l);
            // A Music_play object is present at start; the test expects Screen3 to remove it and
            // leave a single ON object.
            l.AddRoot<AudioSource>("Music_play");
            l.Activate();
            Frames(1);
            Assert.Null(GameObject.Find("Music_play"));
            Assert.Equal("Music_intro", Assert.Single(Object.FindObjectsOfType<ON>()).name);
            Click(l, b);
            Frames(30);
            Assert.Equal(b == "back_bt" ? "menu" : "Game", SceneName());
        }
    }

    [Fact]
    public void Job04_LevelMenu()
    {
        PlayerPrefs.SetInt("GoldCurrent", 50);
        PlayerPrefs.SetInt("HigestLevel", 3);
        MenuController m = Menu();
        // HigestLevel 3 gives levels 1 and 2 completed and level 3 opened; the other levels stay
        // locked.
        m.OnSceneChonsen("cottageLevel");
        Assert.True(m.levelsContainer.activeSelf);
        Assert.Equal("cco------------", Grid(m));
        // LoadLevel stores the level number in PlayerData.missionLevel and loads the scene chosen
        // before.
        m.LoadLevel(2);
        Frames(1);
        Assert.Equal(2, PlayerData.missionLevel);
        Assert.Equal("cottageLevel", SceneName());
        m = Menu();
        // After SetGameRegimeMissions, choosing a scene loads it within one frame with
        // missionLevel 0.
        m.SetGameRegimeMissions();
        m.OnSceneChonsen("house");
        Frames(1);
        Assert.Equal(0, PlayerData.missionLevel);
        Assert.Equal("house", SceneName());
        // ClearData is expected to delete both saved keys.
        m.ClearData();
        Assert.False(PlayerPrefs.HasKey("GoldCurrent") || PlayerPrefs.HasKey("HigestLevel"));
    }

    [Fact]
    public void Job05_Links()
    {
        Level l = Scene();
        URLsManager u = l.Add<URLsManager>("URLs");
        u.gameURL = "market://details?id=cat";
        u.freeGamesURL = "http://free.games";
        Make<Screen2>(l);
        Transform more = l.Add<MoreGames>("MoreGames").transform;
        l.Activate();
        Frames(1);
        // Each open call prints its own label, then the address it opens.
        u.OpenGameURL();
        u.OpenFreeGamesURL();
        Assert.Equal("GameURL\nopen: market://details?id=cat\nFreeGamesURL\nopen: http://free.games\n", Printed());
        // MoreGames reacts to its own scale: when enlarged it plays the click sound, and back at
        // scale 1 it opens the store search.
        more.localScale = new Vector3(1.2f, 1.2f, 1.2f);
        Frames(1);
        Assert.Equal("sound: button\n", Printed());
        more.localScale = Vector3.one;
        Frames(1);
        Assert.Equal("open: market://search?q=pub:Sample+Publisher\n", Printed());
    }

    [Fact]
    public void Job06_ScreenFader()
    {
        Level l = Scene();
        ScreenFader f = l.fader;
        List<ScreenFader.FadeState> seen = new List<ScreenFader.FadeState>();
        // Every state change the fader reports is collected, so the order can be checked at the
        // end.
        f.StateHasChanged += seen.Add;
        l.Activate();
        f.fadeState = ScreenFader.FadeState.In;
        f.SetState(ScreenFader.FadeState.In);
        f.textOn = true;
        Frames(10);
        // Ten frames of 0.02 s make 0.2 s, and alpha 0.4 means the overlay rises 2 per second. By
        // 0.6 s it is held at 1.
        Assert.Equal(0.4f, f.overlay.color.a, 3);
        Assert.True(f.loadingText.activeSelf);
        Frames(20);
        Assert.Equal(1f, f.overlay.color.a);
        // Fading out takes the alpha back to 0 within 0.6 s.
        f.SetState(ScreenFader.FadeState.Out);
        Frames(30);
        Assert.Equal(0f, f.overlay.color.a);
        // With time scale 0 the Pause state still moves alpha to 0.5, so it does not depend on
        // scaled time.
        Time.timeScale = 0;
        f.fadeState = ScreenFader.FadeState.Pause;
        Frames(30);
        Assert.Equal(0.5f, f.overlay.color.a);
        // Only one In is expected, although the state is both assigned and set. InEnd follows when
        // the fade-in finishes.
        Assert.Equal(new[] { ScreenFader.FadeState.In, ScreenFader.FadeState.InEnd, ScreenFader.FadeState.Out, ScreenFader.FadeState.Pause }, seen);
    }

    [Fact]
    public void OpenLevels_HighestZeroOpensFirst_OpenAllUnlocksAll()
    {
        MenuController m = Menu();
        // A highest level of 0 is raised to 1, so the first level is open.
        PlayerData.highestLevel = 0;
        m.OpenLevels();
        Assert.Equal("o--------------", Grid(m));
        Assert.Equal(1, PlayerData.highestLevel);
        m = Menu();
        // With openAllLevels every button becomes interactable; only the first shows the opened
        // sprite.
        Level.Set(m, "openAllLevels", true);
        m.OnSceneChonsen("cottageLevel");
        Assert.Equal("occcccccccccccc", Grid(m));
    }
}
