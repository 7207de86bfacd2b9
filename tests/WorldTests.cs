/*
 * Scene tests that build small worlds with Level, advance time with Frames, and check pooled
 * popups, spawn zones, item regeneration, level-based placement and pruning, camera following,
 * saved progress and the task zone. Each test creates its objects, calls Level.Activate, and only
 * then runs setup such as MonoPull.Init or SetMission. The results are read back from transforms,
 * colors and PlayerPrefs. Positions are compared as the two-decimal strings that P returns, so
 * rounding is part of each expectation.
 */
using UnityEngine;
using UnityStandardAssets.Utility;
using Xunit;

public class WorldTests : GameTest
{
    /// <summary>
    /// Returns a component's world position as Vector3.ToString text, which hides float noise below
    /// the second decimal.
    /// </summary>
    static string P(Component c)
    {
        return c.transform.position.ToString();
    }

    [Fact]
    public void Job23_PoolAndPopups()
    {
        Level l = new Level();
        MonoPull p = l.Pool();
        Level.At(l.Go("Cam"), 0, 0, -5).AddComponent<Camera>().tag = "MainCamera";
        l.Activate();
        // The pool is initialized after Activate, in the same order as every pool test here.
        p.Init();
        InGamePopup a = p.Pop("Popup").GetComponent<InGamePopup>();
        // Child 0 of the pool is the Popup set. Before any pop it holds one child (see
        // Job24_SpawnZone), so the Pop above added the second.
        Assert.Equal(2, p.transform.GetChild(0).childCount);
        Assert.Same(a.transform, a.text.transform.parent);
        a.Show(new Vector3(3, 0, 0), Color.yellow, "+5");
        Assert.Equal("+5", a.text.text);
        Assert.Equal(Color.yellow, a.text.color);
        // Thirty frames pin the rates: the popup rises 0.6 from y 0, turns 31 degrees about y, and
        // its alpha falls from yellow's 1 to 0.8.
        Frames(30);
        Assert.Equal("(3.00, 0.60, 0.00)", P(a));
        Assert.Equal(31f, a.transform.eulerAngles.y, 0);
        Assert.Equal(0.8f, a.text.color.a, 3);
        // By frame 55 the popup has deactivated itself, and the next Pop reuses it instead of
        // creating another.
        Frames(25);
        Assert.False(a.gameObject.activeSelf);
        Assert.Same(a.gameObject, p.Pop("Popup"));
    }

    [Fact]
    public void MonoPull_GrowsOnlyWhenAllAreOut()
    {
        Level l = new Level();
        MonoPull p = l.Pool();
        Transform set = p.transform.GetChild(0);
        // An inactive child placed in the set before Init counts as a free instance.
        GameObject idle = l.Go("Idle", set);
        idle.SetActive(false);
        l.Activate();
        p.Init();
        Assert.Same(idle, p.Pop("Popup"));
        Assert.True(idle.activeSelf);
        // With the only free instance out, Pop grows the set to 3: the starting child, idle, and
        // the new one.
        GameObject grown = p.Pop("Popup");
        Assert.Equal(3, set.childCount);
        Assert.Same(set, grown.transform.parent);
        // Return works with or without the key. Either way the object is deactivated, it is the
        // next one popped, and the set does not grow.
        p.Return(idle, "Popup");
        Assert.False(idle.activeSelf);
        Assert.Same(idle, p.Pop("Popup"));
        p.Return(grown);
        Assert.False(grown.activeSelf);
        Assert.Same(grown, p.Pop("Popup"));
        Assert.Equal(3, set.childCount);
    }

    [Fact]
    public void Job24_SpawnZone()
    {
        Level l = new Level();
        MonoPull p = l.Pool();
        GameObject floor = Level.At(l.Go("Floor"), 0, -0.1f, 0);
        // The floor's layer 8 matches bit 8 of layer_mask, so the ground probe hits the floor.
        floor.layer = 8;
        floor.AddComponent<BoxCollider>().size = new Vector3(50, 0.2f, 50);
        SpawnZone z = Level.At(l.Go("Zone"), 5, 3, 5).AddComponent<SpawnZone>();
        z.gameObject.AddComponent<SphereCollider>().isTrigger = true;
        z.max_objects = 3;
        z.spawn_radius = 1;
        z.layer_mask = 1 << 8;
        z.allowed_objects_keys = new[] { "Popup" };
        // The roof is not on the mask, so AttachToGround lands the zone on the floor's top face at
        // -0.1 + 0.1 = 0.
        Level.At(l.Go("Roof"), 5, 5, 5).AddComponent<BoxCollider>().size = new Vector3(9, 0.2f, 9);
        GameObject cat = Level.At(l.Go("Cat"), 20, 0.5f, 20);
        cat.AddComponent<BoxCollider>();
        cat.AddComponent<PlayerController>();
        l.Activate();
        p.Init();
        z.AttachToGround();
        Assert.Equal("(5.00, 0.00, 5.00)", P(z));
        // While the PlayerController cat is far outside the trigger nothing spawns, and the set
        // keeps its single starting child.
        Frames(2);
        Transform set = p.transform.GetChild(0);
        Assert.Equal(1, set.childCount);
        // Entering the trigger spawns max_objects (3) popups in one frame. Each is on the ground
        // and within spawn_radius of the zone.
        cat.transform.position = new Vector3(5, 0.5f, 5);
        Frames(1);
        Assert.Equal(4, set.childCount);
        for (int i = 1; i < 4; i++)
        {
            Vector3 s = set.GetChild(i).position;
            Assert.True(set.GetChild(i).gameObject.activeSelf);
            Assert.Equal(0, s.y, 4);
            Assert.InRange(Vector3.Distance(s, z.transform.position), 0f, 1f);
        }
        // Leaving the trigger deactivates all three.
        cat.transform.position = new Vector3(20, 0.5f, 20);
        Frames(1);
        for (int i = 1; i < 4; i++) Assert.False(set.GetChild(i).gameObject.activeSelf);
        // Started below the floor, the probe finds the floor's bottom face at -0.1 - 0.1 = -0.2.
        z.transform.position = new Vector3(5, -5, 5);
        z.AttachToGround();
        Assert.Equal("(5.00, -0.20, 5.00)", P(z));
    }

    [Fact]
    public void Job25_ItemRegeneration()
    {
        Level l = Level.Build(0);
        GameObject v = Level.At(l.Go("Vase"), -3, 0.1f, 0);
        v.tag = "Dynamic";
        v.AddComponent<BoxCollider>().size = Vector3.one * 0.2f;
        ItemRegeneration r = v.AddComponent<ItemRegeneration>();
        r.timeForRegeneration = 1;
        r.regenerateIfPlayerFarThen = 2;
        l.Activate();
        // One frame lets ItemRegeneration see the starting pose before the test moves the vase,
        // turns it and adds a Rigidbody.
        Frames(1);
        v.AddComponent<Rigidbody>();
        v.GetComponent<Scores>().block = true;
        v.transform.position = new Vector3(-1, 0.1f, 0);
        v.transform.rotation = Quaternion.Euler(0, 45, 0);
        // At x -1 the vase stays put well past timeForRegeneration. Once it is moved to x -4 it
        // returns, so the distance check against regenerateIfPlayerFarThen gates regeneration.
        Frames(55);
        Assert.Equal("(-1.00, 0.10, 0.00)", P(v.transform));
        v.transform.position = new Vector3(-4, 0.1f, 0);
        Frames(50);
        // Regeneration restores the start position and yaw, removes the added Rigidbody and clears
        // the Scores block flag.
        Assert.Equal("(-3.00, 0.10, 0.00)", P(v.transform));
        Assert.Equal(0, v.transform.eulerAngles.y, 3);
        Assert.Null(v.GetComponent<Rigidbody>());
        Assert.False(v.GetComponent<Scores>().block);
    }

    [Fact]
    public void Job26_LevelPlacement()
    {
        Level l = Level.Build(3);
        Transform start = Level.At(l.Go("Start"), 2, 0, -2).transform;
        start.rotation = Quaternion.Euler(0, 90, 0);
        PlayerStartPosition ps = l.Add<PlayerStartPosition>("PS");
        ps.startPosition = start;
        ps.levelNumber = 3;
        PlayerStartPosition other = l.Add<PlayerStartPosition>("PS4");
        other.startPosition = l.Go("Start4").transform;
        other.levelNumber = 4;
        // Only objects whose levelNumber equals the built level 3 survive.
        l.Add<DestroyIfLevelDoesntMatch>("Mine").levelNumber = 3;
        l.Add<DestroyIfLevelDoesntMatch>("Theirs").levelNumber = 4;
        ConfineBot bot = Level.At(l.Go("Bot"), 5, 0, 5).AddComponent<ConfineBot>();
        bot.levelNumber = 3;
        l.Activate();
        // With SmoothFollow off, the camera stays where placement puts it: at the start point.
        Camera.main.GetComponent<SmoothFollow>().enabled = false;
        Frames(1);
        // The level 3 start entry places the player at its transform, including the 90 degree yaw.
        // The level 4 entry is ignored.
        Assert.Equal("(2.00, 0.00, -2.00)", P(l.player.transform));
        Assert.Equal(90, l.player.transform.eulerAngles.y, 1);
        Assert.Equal("(2.00, 0.00, -2.00)", P(Camera.main));
        Assert.NotNull(GameObject.Find("Mine"));
        Assert.Null(GameObject.Find("Theirs"));
        // At x 50 the bot is left alone. Once it is 100 units from the player it is sent back to
        // (5, 0, 5).
        bot.transform.position = new Vector3(50, 0, 0);
        Frames(1);
        Assert.Equal("(50.00, 0.00, 0.00)", P(bot));
        bot.transform.position = l.player.transform.position + new Vector3(0, 0, 100);
        Frames(1);
        Assert.Equal("(5.00, 0.00, 5.00)", P(bot));
    }

    [Fact]
    public void Job27_Cameras()
    {
        // MainCam finds its target by the object name PLAYER.
        GameObject old = new GameObject("PLAYER");
        old.transform.position = new Vector3(1, 0, 2);
        old.transform.rotation = Quaternion.Euler(0, 90, 0);
        MainCam mc = new GameObject("Cam").AddComponent<MainCam>();
        Frames(1);
        Assert.Same(old, mc.target);
        Assert.Equal("(1.00, 0.00, 2.00)", P(mc));
        // After one frame the camera has taken the target's full position but only 7.2 of its 90
        // degrees of yaw.
        Assert.Equal(7.2f, mc.transform.eulerAngles.y, 1);
        // After the target is destroyed, a new PLAYER object is found and followed.
        Object.Destroy(old);
        Frames(1);
        GameObject next = new GameObject("PLAYER");
        next.transform.position = new Vector3(4, 1, 4);
        Frames(1);
        Assert.Equal("(4.00, 1.00, 4.00)", P(mc));
        Level l = Level.Build(0);
        l.player.transform.position = new Vector3(0, 0, 5);
        l.player.transform.rotation = Quaternion.Euler(0, 90, 0);
        GameObject lamp = Level.At(l.Go("Lamp"), -0.4f, 0.25f, 6);
        lamp.AddComponent<BoxCollider>().size = Vector3.one * 0.2f;
        l.Activate();
        SmoothFollow sf = Camera.main.GetComponent<SmoothFollow>();
        Frames(50);
        // With the lamp off the line of sight, the distance stays 0.87. The camera sits behind the
        // player, who faces +x, so at x -0.87, height 0.5.
        Assert.Equal(0.87f, sf.distance);
        Assert.Equal("(-0.87, 0.50, 5.00)", P(Camera.main));
        // At z 5 the lamp blocks the line to the camera. The distance shrinks to 0.6–0.75 while
        // the camera stays on the player's back axis.
        lamp.transform.position = new Vector3(-0.4f, 0.25f, 5);
        Frames(100);
        float near = sf.distance;
        Assert.InRange(near, 0.6f, 0.75f);
        Assert.Equal(-near, Camera.main.transform.position.x, 3);
        // Once the lamp is hidden, the distance grows back gradually: after 50 frames it lies
        // between near + 0.05 and 0.87.
        lamp.SetActive(false);
        Frames(50);
        Assert.InRange(sf.distance, near + 0.05f, 0.87f);
    }

    [Fact]
    public void Job35_SavedProgress()
    {
        // PlayerData reads these keys, spelled exactly as here, as soon as the component is added,
        // before any frame.
        PlayerPrefs.SetInt("GoldCurrent", 70);
        PlayerPrefs.SetInt("PlayerLevel", 2);
        PlayerPrefs.SetInt("HigestLevel", 4);
        PlayerData first = new GameObject("PD").AddComponent<PlayerData>();
        Assert.Equal(70, Control.score);
        Assert.Equal(2, PlayerData.playerLevel);
        Assert.Equal(4, PlayerData.highestLevel);
        // Within a frame the second PlayerData is destroyed, leaving the first as the instance.
        PlayerData second = new GameObject("PD2").AddComponent<PlayerData>();
        GameObject scene = new GameObject("Scene");
        Frames(1);
        Assert.False(second);
        // Loading the menu scene removes ordinary objects but keeps the first PlayerData.
        UnityEngine.SceneManagement.SceneManager.LoadScene("menu");
        Frames(1);
        Assert.True(first && PlayerData.instance == first);
        Assert.False(scene);
        Control.score = 5;
        PlayerData.playerLevel = 3;
        PlayerData.highestLevel = 6;
        first.SaveData();
        Assert.Equal(5, PlayerPrefs.GetInt("GoldCurrent"));
        Assert.Equal(3, PlayerPrefs.GetInt("PlayerLevel"));
        Assert.Equal(6, PlayerPrefs.GetInt("HigestLevel"));
        // ClearData deletes the keys, so LoadData falls back to 0 gold and level 1 for both level
        // values.
        first.ClearData();
        Assert.False(PlayerPrefs.HasKey("GoldCurrent") || PlayerPrefs.HasKey("HigestLevel"));
        first.LoadData();
        Assert.Equal(0, Control.score);
        Assert.Equal(1, PlayerData.playerLevel);
        Assert.Equal(1, PlayerData.highestLevel);
    }

    [Fact]
    public void Job36_TaskAuxScript()
    {
        Level l = new Level();
        GameObject g = l.Go("Zone");
        SphereCollider sc = g.AddComponent<SphereCollider>();
        sc.isTrigger = true;
        TaskAuxScript t = g.AddComponent<TaskAuxScript>();
        t.arrow = l.Go("Arrow").transform;
        // Entry 0 is the no-task case with a null position. Entry 1 is the spot with radius 2 and
        // special name vase.
        t.positions = new[] { null, Level.At(l.Go("Spot"), 3, 0, 4).transform };
        t.radiuses = new[] { 0, 2f };
        t.special_names = new[] { "", "vase" };
        // The rock already lies inside the zone yet leaves correct_zone false. Only the
        // Player-tagged cat sets it.
        Level.At(l.Go("Rock"), 3, 0, 4).AddComponent<BoxCollider>();
        GameObject cat = Level.At(l.Go("Cat"), 20, 0, 0);
        cat.tag = "Player";
        cat.AddComponent<BoxCollider>();
        int reached = 0;
        t.OnZoneReached += () => reached++;
        l.Activate();
        t.SetMission(1);
        Frames(1);
        // SetMission(1) moves the trigger to the spot and sets its radius. The arrow's yaw of 36.9
        // is atan2(3, 4) in degrees, pointing toward (3, 0, 4), and it is tilted 60 about x.
        Assert.Equal("(3.00, 0.00, 4.00)", P(t));
        Assert.Equal(2f, sc.radius);
        Assert.False(t.correct_zone);
        Assert.Equal(36.9f, t.arrow.eulerAngles.y, 1);
        Assert.Equal(60, t.arrow.eulerAngles.x, 1);
        cat.transform.position = new Vector3(3, 0, 3);
        Frames(1);
        // Entering fires OnZoneReached once. Leaving clears correct_zone, and re-entering fires it
        // a second time.
        Assert.True(t.correct_zone);
        Assert.Equal(1, reached);
        cat.transform.position = new Vector3(20, 0, 0);
        Frames(1);
        Assert.False(t.correct_zone);
        cat.transform.position = new Vector3(3, 0, 3);
        Frames(1);
        // Mission 0 disables the trigger and hides the arrow. It leaves correct_zone true from the
        // re-entry just before.
        t.SetMission(0);
        Frames(1);
        Assert.False(sc.enabled || t.arrow.gameObject.activeSelf);
        Assert.True(t.correct_zone);
        // DebugActivateTask prints entry 1, re-enables the trigger and resets correct_zone. The
        // cat, still inside, sets it again on the next frame, which is the third OnZoneReached.
        t.DebugActivateTask(1);
        Assert.Equal("ID: 1, Position: (3.00, 0.00, 4.00), Radius: 2, Special: vase\n", Printed());
        Assert.True(sc.enabled);
        Assert.False(t.correct_zone);
        Frames(1);
        Assert.True(t.correct_zone);
        Assert.Equal(3, reached);
    }
}
