/*
 * Plays single missions of the built level and checks what the player gets: coins, popups, sounds,
 * task counters, buttons that appear near items, the win and lose menus, and saved progress. Start
 * prepares PlayerPrefs, builds the level for a mission number, lets a caller wire in extra parts
 * before activation, and drops the start-up output. Item puts a tagged, scored object near the
 * cat. Popup reads the newest popup's text, and Count counts exact lines of printed output.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class MissionTests : GameTest
{
    Level Start(int level, Action<Level> wire = null)
    {
        // Help 1 marks the tutorial as seen, so it stays hidden (see TutorialOnlyOnFirstPlay).
        // Setting HigestLevel equal to the mission means a win raises it by one;
        // Missions_ItemPresenceCompletes expects 4 after mission 3.
        PlayerPrefs.SetInt("Help", 1);
        PlayerPrefs.SetInt("GoldCurrent", 0);
        PlayerPrefs.SetInt("HigestLevel", level);
        Level l = Level.Build(level);
        // wire runs before Activate, so its changes are in place when the level's start-up code
        // reads them.
        wire?.Invoke(l);
        l.Activate();
        Frames(1);
        // Discards what start-up printed, so each test's Printed() sees only its own actions.
        Printed();
        return l;
    }

    static GameObject Item(Level l, string tag, float x, float z, int scores = 0, ItemType type = ItemType.Default, bool trigger = true)
    {
        // Items rest at height 0.1 with a 0.2 box. Trigger is false for things the cat should push
        // rather than walk through.
        GameObject g = Level.At(l.Go(tag), x, 0.1f, z);
        g.tag = tag;
        BoxCollider b = g.AddComponent<BoxCollider>();
        b.size = Vector3.one * 0.2f;
        b.isTrigger = trigger;
        Scores s = g.AddComponent<Scores>();
        s.scores = scores;
        s.itemType = type;
        return g;
    }

    static TextMesh Popup(Level l)
    {
        // Popups are children of the pull object's first child; the last of them is the newest and
        // must be active.
        Transform p = l.main.pull.transform.GetChild(0);
        Transform last = p.GetChild(p.childCount - 1);
        Assert.True(last.gameObject.activeSelf);
        return last.GetComponent<InGamePopup>().text;
    }

    static int Count(string s, string line)
    {
        // Lines are trimmed and must match whole, so "sound: fx" does not count "sound: fx2".
        return s.Split('\n').Count(x => x.Trim() == line);
    }

    [Fact]
    public void Job10_Coins()
    {
        Level l = Start(4);
        // At z 1.3 the test expects the player to pick up the level's coin.
        Level.At(l.player, 0, 0, 1.3f);
        Frames(1);
        Assert.Equal("10", l.control.coinsText.text);
        Assert.Equal(1, Count(Printed(), "sound: fx"));
        Assert.Equal("+10", Popup(l).text);
        Assert.Equal(Color.yellow, Popup(l).color);
        Assert.Equal(1, l.task.CurrentCoins);
        Assert.False(l.coin.gameObject.activeSelf);
        Level.At(l.player, 0, 0, 0);
        // The coin comes back only after about 240 s: it is still hidden after a 239 s frame and
        // shown after one more second. The player is moved off it first so it isn't picked up
        // again at once.
        Time.fixedDeltaTime = 1;
        Frames(1, 239f);
        Assert.False(l.coin.gameObject.activeSelf);
        Frames(1, 1f);
        Time.fixedDeltaTime = 0.02f;
        Assert.True(l.coin.gameObject.activeSelf);
        // Collecting the coin a second time adds another 10.
        Level.At(l.player, 0, 0, 1.3f);
        Frames(1);
        Assert.Equal("20", l.control.coinsText.text);
    }

    [Fact]
    public void Job11_PushingThings()
    {
        Level l = Start(2);
        GameObject vase = Item(l, "Dynamic", 0, 0.3f, 5, ItemType.Vase, false);
        vase.GetComponent<Scores>().soundOnHit = "fx";
        // The vase is put back at the same spot before each of the 15 frames, so the cat keeps
        // pushing it. Scoring and the hit sound still happen only once.
        for (int i = 0; i < 15; i++)
        {
            Level.At(vase, 0, 0.1f, 0.3f);
            Frames(1);
        }
        string s = Printed();
        Assert.Equal(1, Count(s, "sound: fx"));
        Assert.True(Count(s, "sound: Push") >= 1);
        Assert.Equal("5", l.control.coinsText.text);
        Assert.Equal("+5", Popup(l).text);
        Assert.Equal(1, l.task.CurrentVase);
        // Being pushed gives the vase a Rigidbody, and once left alone it keeps sliding past z
        // 0.4.
        Assert.NotNull(vase.GetComponent<Rigidbody>());
        Frames(5);
        Assert.True(vase.transform.position.z > 0.4f);
    }

    [Fact]
    public void Job12_Eating()
    {
        Level l = Start(1);
        GameObject button = l.physics.eatButton, food = Item(l, "Eat", 0, 0.3f);
        // Lowering satiety by 10 is what makes the eat button show beside the food.
        Control.AddSatiety(-10);
        Frames(1);
        Assert.True(button.activeSelf);
        l.physics.AllowEat();
        // After 30 frames of eating, health reads 91, with a red +1 popup and animator switch 6.
        Frames(30);
        Assert.False(button.activeSelf);
        Assert.Equal("Health:91", l.control.textHealth.text);
        Assert.Equal("+1", Popup(l).text);
        Assert.Equal(Color.red, Popup(l).color);
        Assert.Contains("sound: eat", Printed());
        Assert.Equal(6, l.cat.animator.GetInteger("switch"));
        // Moving the food away and back shows the button again, but health stays 91, because
        // eating only happens after AllowEat.
        Level.At(food, 5, 0.1f, 5);
        Frames(1);
        Level.At(food, 0, 0.1f, 0.3f);
        Frames(1);
        Assert.True(button.activeSelf);
        Assert.Equal("Health:91", l.control.textHealth.text);
        Level.At(food, 5, 0.1f, 5);
        Frames(1);
        Assert.False(button.activeSelf);
    }

    [Fact]
    public void Job13_Peeing()
    {
        Level l = Start(1);
        GameObject button = l.physics.peeButton;
        // The pee spot is worth 7 coins.
        Item(l, "CatPee", 0, 0.3f, 7, ItemType.VasePee);
        Item(l, "Dynamic", 0, 0.2f, 0, ItemType.Default, false); // pushed while the cat stands in the pee spot
        Frames(1);
        Assert.True(button.activeSelf);
        // The button is pressed directly through its onClick, which scores at once without a
        // frame.
        button.GetComponent<Button>().onClick.Invoke();
        Assert.Equal("7", l.control.coinsText.text);
        Assert.Equal("+7", Popup(l).text);
        Assert.True(l.cat.animator.GetBool("Pee"));
        Assert.Contains("sound: Pee", Printed());
        Assert.Equal(1, l.task.CurrentVasePee);
        Assert.True(l.physics.pee.activeSelf);
        // The button hides on the next frame.
        Frames(1);
        Assert.False(button.activeSelf);
        // The pee effect lasts about 2 s: it is still shown after 1.9 s more and gone after 0.1 s
        // more. Coins stay at 7, so the spot scores once.
        Frames(1, 1.9f);
        Assert.True(l.physics.pee.activeSelf);
        Frames(1, 0.1f);
        Assert.False(l.physics.pee.activeSelf);
        Assert.Equal("7", l.control.coinsText.text);
    }

    [Fact]
    public void Job14_Sleeping()
    {
        Level l = Start(1);
        GameObject button = l.sleep.sleepButton, bed = Item(l, "CatSleep", 0, 0.3f);
        // At full energy the bed shows no button; energy 90 makes it show.
        Frames(1);
        Assert.False(button.activeSelf);
        Control.Energy = 90;
        Frames(1);
        Assert.True(button.activeSelf);
        button.GetComponent<Button>().onClick.Invoke();
        Assert.True(l.cat.animator.GetBool("Sleep"));
        Assert.Contains("sound: sleep", Printed());
        Assert.Equal("+10", Popup(l).text);
        Assert.Equal(Color.blue, Popup(l).color);
        // Sleeping restores the 10 missing energy, shown as a blue +10.
        Assert.Equal(100, Control.Energy);
        Frames(1);
        Assert.False(button.activeSelf);
        Control.Energy = 90;
        Frames(1);
        // With energy low again, moving the bed away still keeps the button hidden.
        Level.At(bed, 5, 0.1f, 5);
        Frames(1);
        Assert.False(button.activeSelf);
    }

    [Fact]
    public void Job16_Missions()
    {
        // The description is given with a literal backslash-n, and the message shows it as a line
        // break.
        Level l = Start(14, x => x.task.descriptions[14] = "Pee\\nthere");
        Assert.Equal("Pee\nthere", GameObject.Find("MessageText").GetComponent<Text>().text);
        Assert.True(l.task.arrow.gameObject.activeSelf);
        // The task arrow starts shown, tilted 60 degrees on x and turned 45 on y.
        Assert.Equal(45, l.task.arrow.eulerAngles.y, 1);
        Assert.Equal(60, l.task.arrow.eulerAngles.x, 1);
        // A single VasePee count is not enough to win mission 14.
        l.task.IncrementItem(ItemType.VasePee);
        Frames(1);
        Assert.False(l.win.gameObject.activeSelf);
        Item(l, "CatPee", 2, 2.2f, 7, ItemType.VasePee);
        // Standing by the new pee spot at (2, 2.2) hides the arrow.
        Level.At(l.player, 2, 0, 2);
        Frames(1);
        Assert.False(l.task.arrow.gameObject.activeSelf);
        l.physics.peeButton.GetComponent<Button>().onClick.Invoke();
        Assert.True(l.win.gameObject.activeSelf);
        Assert.Equal(0, Time.timeScale);
        // 1407 is the spot's 7 coins plus 100 × 14 for the mission, the reward
        // Missions_CompleteAtTheirGoal checks. The win also sets time scale to 0 and saves highest
        // level 15.
        Assert.Equal("1407", l.control.coinsText.text);
        Assert.Equal(15, PlayerData.highestLevel);
        Assert.Equal(15, PlayerPrefs.GetInt("HigestLevel"));
        Assert.Equal(1407, PlayerPrefs.GetInt("GoldCurrent"));
        Assert.Contains("sound: eventSound", Printed());
        // The win screen counts its money up: after 1 s it shows part of the reward, and after 1.5
        // s the full 1400, without the spot's 7.
        Frames(2, 0.5f);
        int shown = int.Parse(l.win.money.text);
        Assert.InRange(shown, 1, 1399);
        Frames(1, 0.5f);
        Assert.Equal("1400", l.win.money.text);
        // load runs a menu action and one frame, then returns the active scene's name.
        Func<Action, string> load = a => { a(); Frames(1); return SceneManager.GetActiveScene().name; };
        Assert.Equal("menu", load(l.main.Menu));
        Assert.Equal(1, Time.timeScale);
        // Restart keeps missionLevel 14 and NextLevel moves it to 15; Menu also sets time scale
        // back to 1.
        Assert.Equal("cottageLevel", load(l.main.Restart));
        Assert.Equal(14, PlayerData.missionLevel);
        Assert.Equal("menu", load(l.main.Menu));
        Assert.Equal("cottageLevel", load(l.main.NextLevel));
        Assert.Equal(15, PlayerData.missionLevel);
        // LoadLast ignores the current missionLevel and takes the highest level, 15.
        PlayerData.missionLevel = 3;
        load(l.main.LoadLast);
        Assert.Equal(15, PlayerData.missionLevel);
    }

    [Theory]
    [InlineData(2, ItemType.Vase, 3)]
    [InlineData(4, ItemType.Coin, 10)]
    [InlineData(5, ItemType.FloorLamp, 3)]
    [InlineData(7, ItemType.Mouse, 3)]
    [InlineData(8, ItemType.Plate, 5)]
    [InlineData(11, ItemType.MicrowaveOven, 1)]
    [InlineData(13, ItemType.Computer, 1)]
    public void Missions_CompleteAtTheirGoal(int level, ItemType type, int goal)
    {
        Level l = Start(level);
        Action add = () => l.task.IncrementItem(type);
        // goal - 1 increments leave the mission open; the last one wins and pays 100 per mission
        // number, for example 700 on mission 7.
        for (int i = 1; i < goal; i++) add();
        Assert.False(l.win.gameObject.activeSelf);
        add();
        Assert.True(l.win.gameObject.activeSelf);
        Assert.Equal((100 * level).ToString(), l.control.coinsText.text);
    }

    [Theory]
    [InlineData("Dynamic", ItemType.Vase, false)]
    [InlineData("Dynamic", ItemType.Plate, true)]
    [InlineData("Ball", ItemType.Vase, true)]
    public void Missions_ItemPresenceCompletes(string tag, ItemType type, bool completes)
    {
        Level l = Start(3);
        GameObject box = Level.At(l.Go("Basket"), 5, 0.1f, 5);
        box.AddComponent<BoxCollider>().isTrigger = true;
        CheckDynamicItemPresence check = box.AddComponent<CheckDynamicItemPresence>();
        check.taskController = l.task;
        // The basket is set for type Plate and tag Ball. The cases show that either match alone
        // completes mission 3, while a Dynamic vase does not.
        check.typeOfDynamicObj = ItemType.Plate;
        check.tagName = "Ball";
        Item(l, tag, 5, 5, 0, type, false);
        Frames(1);
        Assert.Equal(completes, l.win.gameObject.activeSelf);
        Assert.Equal(completes ? "300" : "0", l.control.coinsText.text);
        // A win on mission 3 pays 300 and raises the highest level to 4.
        Assert.Equal(completes ? 4 : 3, PlayerData.highestLevel);
    }

    [Fact]
    public void Job17_MissionTimer()
    {
        // wire replaces the timer's list with a single 3 s entry before the level starts.
        Level l = Start(5, x => x.timer.time = new[] { 3f });
        Assert.True(l.timer.timerText.gameObject.activeSelf);
        Assert.Equal("3", l.timer.timerText.text);
        Frames(1, 1f);
        Assert.Equal("2", l.timer.timerText.text);
        // At 2 s left, one second is added, giving 3. After 2 s it reads 1, and after one more
        // second it reads 0, which opens the lose menu with game_over.
        l.timer.AddTime(1);
        Frames(2, 1f);
        Assert.Equal("1", l.timer.timerText.text);
        Assert.False(l.control.LoseMenu.activeSelf);
        Frames(1, 1f);
        Assert.Equal("0", l.timer.timerText.text);
        Assert.True(l.control.LoseMenu.activeSelf);
        Assert.Contains("sound: game_over", Printed());
    }

    [Fact]
    public void Timer_LosesOnlyUncompletedListedLevels()
    {
        Level l = Start(5, x => x.timer.time = new[] { 2f });
        // Three floor lamps complete mission 5. After that the timer stays at 2 and, once play
        // resumes with Play(), no loss follows.
        for (int i = 0; i < 3; i++) l.task.IncrementItem(ItemType.FloorLamp);
        Frames(1, 1f);
        Assert.Equal("2", l.timer.timerText.text);
        l.main.Play();
        Frames(3, 1f);
        Assert.False(l.control.LoseMenu.activeSelf);
        Assert.False(l.timer.gameObject.activeSelf);
    }

    [Fact]
    public void Timer_NoneOnOtherLevels()
    {
        // Mission 1 has no timer: its text stays hidden and no loss comes after 2 s.
        Level l = Start(1);
        Frames(2, 1f);
        Assert.False(l.timer.timerText.gameObject.activeSelf);
        Assert.False(l.control.LoseMenu.activeSelf);
    }
}
