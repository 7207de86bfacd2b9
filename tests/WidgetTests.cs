/*
 * Tests the game's smaller parts one at a time: the tutorial's steps, sound lookup, HUD widgets,
 * animation hooks, the interactable search, the frustum mesh and several short behaviours. Release
 * clicks the mouse a given number of times. New makes a bare object with one component at a given
 * depth. Play builds and starts a mission without touching PlayerPrefs, so the tutorial appears.
 * Each test drives its objects with Engine frames of chosen length and reads back their state.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityStandardAssets.Utility;
using Xunit;

public class WidgetTests : GameTest
{
    static void Release(int times = 1)
    {
        // Each click takes two frames: the button goes down on even steps and up on odd ones.
        for (int i = 0; i < 2 * times; i++)
        {
            Input.SetMouseButton(0, i % 2 == 0);
            Engine.Frame(0.02f);
        }
    }
    static T New<T>(string name, float z = 0) where T : Component
    {
        return Level.At(new GameObject(name), 0, 0, z).AddComponent<T>();
    }
    static Level Play(int mission)
    {
        Level l = Level.Build(mission);
        l.Activate();
        // Unlike MissionTests.Start, this sets no Help key, so the first-play tutorial is shown.
        Engine.Frame(0.02f);
        return l;
    }
    [Fact]
    public void Job28_Tutorial()
    {
        Level l = Play(1);
        TutorialController t = l.tutorial;
        RectTransform arrow = t.arrow, whale = t.whale_menu;
        // The whale menu's sibling index is kept, to check later that it goes back to the same
        // place.
        int sibling = whale.GetSiblingIndex();
        // Showing the tutorial is expected to set Help to 1 at once.
        Assert.True(t.gameObject.activeSelf && PlayerPrefs.GetInt("Help") == 1 && !arrow.gameObject.activeSelf);
        Assert.StartsWith("Welcome", t.message.text);
        Release();
        Assert.Contains("joystick", t.message.text);
        // The joystick step places the arrow at (10, 5), turned 15 degrees, with the popup raised
        // to y 100.
        Assert.True(arrow.gameObject.activeSelf && arrow.anchoredPosition == new Vector2(10, 5) && t.popup.anchoredPosition == new Vector2(0, 100));
        Assert.Equal(15, arrow.eulerAngles.z, 2);
        // After nine more clicks the whale sits under the tutorial and the clicker is off; one
        // more click brings the zebra icon step.
        Release(9);
        Assert.True(whale.parent == t.transform && !t.clicker.enabled);
        Release();
        Assert.Contains("zebra icon", t.message.text);
        whale.GetComponent<Button>().onClick.Invoke();
        Assert.Contains("parameters", t.message.text);
        // Pressing the whale puts it back under its old parent at its old index and turns the
        // clicker on again; a second press does not advance the text.
        Assert.True(whale.parent == l.root.transform && whale.GetSiblingIndex() == sibling && t.clicker.enabled);
        whale.GetComponent<Button>().onClick.Invoke();
        Assert.Contains("parameters", t.message.text);
        // Four clicks later the clicker is off, and pressing the upgrades button gives the last
        // message.
        Release(4);
        Assert.False(t.clicker.enabled);
        t.upgrages.GetComponent<Button>().onClick.Invoke();
        Assert.Equal("Good luck!", t.message.text);
        // Time scale is set to 0 here to show that closing the tutorial sets it back to 1.
        Time.timeScale = 0;
        Release();
        Assert.False(t.gameObject.activeSelf || t.window.gameObject.activeSelf);
        Assert.Equal(1, Time.timeScale);
        // Show starts the steps over from Welcome.
        t.Show();
        Assert.StartsWith("Welcome", t.message.text);
    }
    [Fact]
    public void TutorialOnlyOnFirstPlay()
    {
        // With Help already at 1, the tutorial stays hidden.
        PlayerPrefs.SetInt("Help", 1);
        Assert.False(Play(1).tutorial.gameObject.activeSelf);
    }
    static void StartSounds()
    {
        Level l = new Level();
        // Sounds sets up the level's audio, and one frame lets it start before any calls.
        l.Sounds();
        l.Activate();
        Engine.Frame(0.02f);
    }
    [Fact]
    public void Job29_Sound()
    {
        StartSounds();
        // Each known name prints one line, whether it is played through PlaySound or PlayA.
        AudioM.PlaySound("level_up");
        Assert.Equal("sound: level_up", Printed().Trim());
        foreach (string n in new[] { "ratDead", "catDead", "catEat", "dogCatch", "Push", "Pee", "eventSound" })
        {
            AudioM.PlayA(n);
            Assert.Equal("sound: " + n, Printed().Trim());
        }
    }
    [Fact]
    public void UnknownSoundPlaysNothing()
    {
        StartSounds();
        // The output of the first unknown name is discarded; after it, neither another unknown
        // name nor PlayA prints anything.
        AudioM.PlaySound("meow");
        Printed();
        AudioM.PlaySound("bark");
        AudioM.PlayA("meow");
        Assert.Equal("", Printed());
    }
    [Fact]
    public void Job30_HudWidgets()
    {
        Indicator ind = new Level().Indicator("Ind");
        CD_Button cd = New<CD_Button>("CD");
        cd.button = cd.gameObject.AddComponent<Button>();
        cd.fill = New<Image>("Fill");
        PopupInfo info = New<PopupInfo>("Info");
        info.label = New<Text>("Label");
        info.show_time = info.flash_time = 1;
        info.gameObject.SetActive(false);
        // LOW is set at 5 % fill and cleared at 10 %.
        ind.Value = 0.05f;
        Assert.True(ind.fill.fillAmount == 0.05f && ind.anim.GetBool("LOW"));
        ind.Value = 0.1f;
        Assert.False(ind.fill.fillAmount != 0.1f || ind.anim.GetBool("LOW"));
        // This is a 1 s cooldown. After 0.25 s the fill shows the 0.75 that remains and the button
        // is locked; after 1 s the button is usable and the fill is disabled.
        cd.Init(1);
        cd.StartCD();
        Engine.Frame(0.25f);
        Assert.True(!cd.button.interactable && cd.fill.fillAmount == 0.75f);
        Frames(3, 0.25f);
        Assert.True(cd.button.interactable && !cd.fill.enabled);
        info.Show("Saved");
        Assert.True(info.gameObject.activeSelf && info.label.text == "Saved");
        // With show_time and flash_time both 1, at 1.5 s the label is halfway through fading
        // (alpha 0.5), and at 2 s the popup hides.
        Frames(3, 0.5f);
        Assert.True(info.gameObject.activeSelf && info.label.color.a == 0.5f);
        Engine.Frame(0.5f);
        Assert.False(info.gameObject.activeSelf);
        MissionBox box = New<MissionBox>("Box");
        box.task = New<Text>("Task");
        box.progress = New<Text>("Progress");
        box.SetText("Mice");
        // Progress reads as done/total; HideProgress clears it and keeps the task text.
        box.SetProgress(2, 5);
        Assert.Equal("Completed: 2/5", box.progress.text);
        box.HideProgress();
        Assert.True(box.progress.text == "" && box.task.text == "Mice");
        UpgradeItem up = New<UpgradeItem>("Upgrade");
        up.slider = New<Slider>("Slider");
        up.price_label = New<Text>("Price");
        up.button = new GameObject("Buy");
        // SetValue takes a slider value and a price; a price of 0 at full value hides the buy
        // button.
        up.SetValue(0.5f, 120);
        Assert.True(up.button.activeSelf && up.slider.value == 0.5f && up.price_label.text == "120");
        up.SetValue(1, 0);
        Assert.True(!up.button.activeSelf && up.slider.value == 1);
        // TextManager needs Control: wait out the level's description
        TextManager tm = Play(0).task.textManager;
        Frames(9, 1f);
        Text msg = tm.transform.GetChild(0).GetComponent<Text>();
        Assert.False(msg.gameObject.activeSelf);
        tm.ShowText("Hello");
        Assert.True(msg.gameObject.activeSelf && msg.text == "Hello");
        // ShowText fades the message: alpha is 0.5 after 4.5 s, and the message is hidden after
        // 9.1 s.
        Engine.Frame(4.5f);
        Assert.Equal(0.5f, msg.color.a, 2);
        Engine.Frame(4.6f);
        Assert.False(msg.gameObject.activeSelf);
    }
    [Fact]
    public void Job31_AnimationHooks()
    {
        AnimationEventRef refs = New<AnimationEventRef>("Npc");
        Animator anim = refs.gameObject.AddComponent<Animator>();
        AnimatorStateInfo st = default(AnimatorStateInfo);
        string calls = "";
        // Init registers two actions. Method2 runs the second and Method1 the first, while Method3
        // and Method6 add nothing here.
        refs.Init(new Action[] { () => calls += "1", () => calls += "2" });
        refs.Method2();
        refs.Method1();
        refs.Method3();
        refs.Method6();
        Assert.Equal("21", calls);
        // Entering the attack state adds one more run of the first action.
        new NPCAttackSMB().OnStateEnter(anim, st, 0);
        Assert.Equal("211", calls);
        anim.SetTrigger("DamageTaken");
        // Leaving the attack state clears the DamageTaken trigger.
        new NPCAttackSMB().OnStateExit(anim, st, 0);
        Assert.False(anim.GetBool("DamageTaken"));
        MotionSpeedSMB speed = new MotionSpeedSMB();
        anim.SetFloat("Speed", 2.5f);
        // MotionSpeedSMB copies the Speed parameter into the animator's speed on update and sets
        // the speed back to 1 on exit.
        speed.OnStateUpdate(anim, st, 0);
        Assert.Equal(2.5f, anim.speed);
        speed.OnStateExit(anim, st, 0);
        Assert.Equal(1, anim.speed);
    }
    [Fact]
    public void Job32_InterractableSercher()
    {
        InterractableSercher s = New<InterractableSercher>("Searcher");
        s.gameObject.AddComponent<SphereCollider>().isTrigger = true;
        List<IInterractable> entered = new List<IInterractable>(), left = new List<IInterractable>();
        // Init takes the callbacks for objects that enter and leave the trigger sphere.
        s.Init(entered.Add, left.Add);
        AllyController ally = New<AllyController>("Ally", 5);
        ally.gameObject.AddComponent<BoxCollider>();
        GameObject rock = New<BoxCollider>("Rock", 5).gameObject;
        // Each object moves from z 5 to the searcher at the origin and back, so it enters and
        // leaves once.
        foreach (GameObject g in new[] { ally.gameObject, rock })
        {
            g.transform.position = Vector3.zero;
            Engine.Frame(0.02f);
            g.transform.position = new Vector3(0, 0, 5);
            Engine.Frame(0.02f);
        }
        // Only the AllyController is reported, once each way; the plain rock is ignored.
        Assert.Same(ally, Assert.Single(entered));
        Assert.Same(ally, Assert.Single(left));
    }
    [Fact]
    public void Job33_MeshFrustum()
    {
        MeshFrustum f = New<MeshFrustum>("View");
        MeshCollider c = f.GetComponent<MeshCollider>();
        Mesh first = c.sharedMesh;
        // The default frustum has 8 corners and runs from z 0 to z 3.
        Assert.True(first.vertices.Length == 8 && first.bounds.min.z == 0 && first.bounds.max.z == 3);
        // A closed surface: each edge lies on exactly two triangles.
        int[] tri = first.triangles;
        Dictionary<(int, int), int> edges = new Dictionary<(int, int), int>();
        for (int i = 0; i < tri.Length; i++)
        {
            // Each triangle yields the edges i to i+1, and its third index wraps back to the
            // first: for triangle 0,1,2 the pairs are 0-1, 1-2 and 2-0.
            int a = tri[i], b = tri[i % 3 == 2 ? i - 2 : i + 1];
            (int, int) e = (Math.Min(a, b), Math.Max(a, b));
            // Edges are keyed low-high, so both directions of an edge count together.
            edges[e] = edges.GetValueOrDefault(e) + 1;
        }
        Assert.All(edges.Values, n => Assert.Equal(2, n));
        f.FarPlaneWidth = 4;
        f.FarPlaneHeight = 2;
        f.NearPlaneWidth = f.NearPlaneHeight = 1;
        f.Lenght = 6;
        f.Convex = f.IsTrigger = true;
        // Recalculate builds a new mesh. A far plane of 4 by 2 and a length of 6 give bounds from
        // (-2, -1, 0) to (2, 1, 6), and the convex and trigger flags reach the collider.
        f.Recalculate();
        Assert.NotSame(first, c.sharedMesh);
        Assert.True(c.sharedMesh.bounds.min == new Vector3(-2, -1, 0) && c.sharedMesh.bounds.max == new Vector3(2, 1, 6) && c.convex && c.isTrigger);
    }
    [Fact]
    public void Job34_SmallBehaviours()
    {
        // The value is cleared first, so the check below sees a value set during the frame.
        Screen.sleepTimeout = 0;
        RotateCoin[] coins = new RotateCoin[3];
        Vector3[] axes = { Vector3.right, Vector3.up, Vector3.forward };
        for (int i = 0; i < 3; i++) (coins[i] = New<RotateCoin>("Coin")).way = (RotateCoin.whichWayToRotate)i;
        ON on = New<ON>("ON");
        GameObject other = new GameObject("Other");
        Engine.Frame(1f);
        // Each RotateCoin turns 10 degrees during the 1 s frame, about the axis its way picks:
        // right, up or forward.
        for (int i = 0; i < 3; i++) Assert.True(Vector3.Distance(coins[i].transform.eulerAngles, axes[i] * 10) < 0.01f);
        Assert.Equal(SleepTimeout.NeverSleep, Screen.sleepTimeout);
        SceneManager.LoadScene("menu");
        Engine.Frame(0.02f);
        // Loading a scene destroys the plain object but keeps the ON object.
        Assert.True(on && !other);
        New<OptiClass>("Opti");
        Engine.Frame(0.03f);
        // OptiClass stores the last frame's delta time.
        Assert.Equal(0.03f, OptiClass.timeDelta);
        Level t = new Level();
        TimedObjectDestructor keep = t.Add<TimedObjectDestructor>("A"), drop = t.Add<TimedObjectDestructor>("B");
        // Only keep detaches its children before it goes.
        Level.Set(keep, "m_DetachChildren", true);
        GameObject kept = t.Go("KidA", keep.transform), lost = t.Go("KidB", drop.transform);
        t.Activate();
        Engine.Frame(0.5f);
        // Both objects are still there after 0.5 s and gone after 1 s. drop's child goes with it,
        // while keep's child survives with no parent.
        Assert.True(keep && drop);
        Engine.Frame(0.5f);
        Assert.False(keep || drop || lost);
        Assert.True(kept && kept.transform.parent == null);
        // Earlier output is cleared so that each FlipCoin's printed value can be read alone; the
        // result must be true exactly when that value is above 0.5.
        Printed();
        for (int i = 0; i < 10; i++) Assert.Equal(Lib.RND.FlipCoin(), float.Parse(Printed()) > 0.5f);
        water_barrel barrel = New<water_barrel>("Barrel");
        MeshRenderer mesh = barrel.gameObject.AddComponent<MeshRenderer>();
        BoxCollider box = barrel.gameObject.AddComponent<BoxCollider>();
        barrel.tag = "water";
        barrel.time = 2;
        // Use hides the barrel and removes its tag for time seconds. After 1 s it is still hidden;
        // after 2 s the mesh, the collider and the water tag are back.
        barrel.Use();
        Assert.False(barrel.enable || mesh.enabled || box.enabled || barrel.tag != "Untagged");
        Engine.Frame(1f);
        Assert.False(mesh.enabled);
        Engine.Frame(1f);
        Assert.True(mesh.enabled && box.enabled && barrel.tag == "water");
        neutralToAlly n = New<neutralToAlly>("Herd", 20);
        SphereCollider zone = n.gameObject.AddComponent<SphereCollider>();
        zone.isTrigger = true;
        n.btnGetAlly = new GameObject("btnGetAlly");
        // With timer at 0.05 the zone starts off and is on after 0.08 s.
        Level.Set(n, "timer", 0.05f);
        Engine.Frame(0.02f);
        Assert.False(zone.enabled);
        Frames(3);
        Assert.True(zone.enabled);
        foreach (string tag in new[] { "Untagged", "neutral", "ally", "misGiver" })
        {
            n.btnGetAlly.SetActive(true);
            // The visitor starts at z 20, inside the herd's zone, and then moves to the origin, so
            // it both enters and leaves.
            BoxCollider visitor = New<BoxCollider>(tag, 20);
            visitor.tag = tag;
            Engine.Frame(0.02f);
            visitor.transform.position = Vector3.zero;
            Engine.Frame(0.02f);
            // The button is left shown only for an untagged visitor; neutral, ally and misGiver
            // visitors hide it.
            Assert.Equal(tag == "Untagged", n.btnGetAlly.activeSelf);
        }
    }
}
