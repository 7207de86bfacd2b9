/*
 * Builds small scenes, either from a mission with Level.Build or piece by piece with Level.Go and
 * Level.At, then runs frames and checks the game's other creatures. It covers the dog's chase and
 * give-up, the rats' fleeing, patrol and capture, walkers on a path under the crowd Optimiser,
 * cars driving their point routes, and the bodies left by hits until they respawn. Prefab
 * registers named objects in Resources for code that spawns them, and Near compares positions
 * within a tolerance.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class CreatureTests : GameTest
{
    /// <summary>
    /// Registers a named object in Resources, adding part while the object is inactive.
    /// </summary>
    static void Prefab(string name, System.Type part = null)
    {
        GameObject g = new GameObject(name);
        g.SetActive(false);
        if (part != null) g.AddComponent(part);
        Resources.Add(name, g);
        g.SetActive(true);
    }

    static void Near(Vector3 expected, Vector3 actual, float within = 0.05f)
    {
        Assert.True(Vector3.Distance(expected, actual) < within, expected + " vs " + actual);
    }

    [Fact]
    public void Job18_Dog()
    {
        Level l = Level.Build(1);
        l.Activate();
        AudioSource sound = l.dog.GetComponent<AudioSource>();
        Frames(25);
        // After 25 frames the dog has patrolled past x 10.2 without noticing the cat, and its
        // sound is silent. Moving the cat to (12, 0, 10) starts the chase within 3 frames at a
        // volume above 0.7, and 40 frames later the dog catches it.
        Assert.True(l.dog.transform.position.x > 10.2f && !l.dog.follow);
        Assert.Equal(0, sound.volume);
        l.player.transform.position = new Vector3(12, 0, 10);
        Frames(3);
        Assert.True(l.dog.follow && sound.volume > 0.7f);
        Frames(40);
        Assert.Contains("sound: dogCatch", Printed());
        Assert.True(l.cat.isCatch);
    }

    [Fact]
    public void DogNeedsSightAndGivesUpWhenCatClimbs()
    {
        Level l = Level.Build(1);
        Level.At(l.player, 10, 0, 11.5f);
        // While this wall stands the dog does not follow; once it is destroyed, the dog follows
        // within two frames.
        GameObject wall = Level.At(l.Go("Wall"), 10, 0.5f, 10.8f);
        wall.AddComponent<BoxCollider>();
        l.Activate();
        Frames(5);
        Assert.False(l.dog.follow);
        Object.Destroy(wall);
        Frames(2);
        Assert.True(l.dog.follow);
        // A 0.7-high box with the cat set on top at y 0.75 makes the dog give up and head back.
        // After 85 frames it patrols again along +x without ever catching the cat.
        Level.At(l.Go("Box"), 10, 0.35f, 11.5f).AddComponent<BoxCollider>().size = new Vector3(1, 0.7f, 1);
        l.player.transform.position = new Vector3(10, 0.75f, 11.5f);
        Frames(2);
        Assert.True(!l.dog.follow && l.dog.backToMove);
        Frames(85);
        Assert.False(l.dog.backToMove || l.dog.follow);
        Vector3 back = l.dog.transform.position;
        Frames(10);
        Assert.True(l.dog.transform.position.x > back.x + 0.05f);
        Assert.DoesNotContain("dogCatch", Printed());
    }

    [Fact]
    public void Job19_Rats()
    {
        Level l = Level.Build(1);
        Rat far = Level.At(l.Go("FarRat"), 30, 0, 4).AddComponent<Rat>();
        far.path = l.rat.path;
        far.cat = l.player.transform;
        far.indexStart = 2;
        Random.InitState(3); // a seed where the rat walks off at once
        l.Activate();
        AudioSource squeak = GameObject.Find("RatOptimizer").GetComponent<AudioSource>();
        Control.AddSatiety(-50);
        // With satiety lowered by 50, after 150 frames the near rat is active past z 4.3, the far
        // rat at x 30 is off and frozen, and the shared squeak is quiet.
        Frames(150);
        Vector3 at = far.transform.position;
        Frames(5);
        Assert.True(l.rat.on && !far.on);
        Assert.Equal(at, far.transform.position);
        Assert.True(l.rat.transform.position.z > 4.3f);
        Assert.True(squeak.volume < 0.15f, "volume " + squeak.volume);
        // Putting the cat on the rat eats it: mouse_die plays, health shows 55, the task counts
        // one mouse and the rat is deactivated.
        l.player.transform.position = l.rat.transform.position;
        Frames(10);
        Assert.Contains("sound: mouse_die", Printed());
        Assert.Equal("Health:55", l.control.textHealth.text);
        Assert.Equal(1, l.main.taskController.CurrentMouse);
        Assert.False(l.rat.gameObject.activeSelf);
    }

    [Theory]
    [InlineData(3.2f, 6f)]
    [InlineData(4.8f, 3f)]
    public void RatFleesAwayFromCatToPathEnd(float catZ, float endZ)
    {
        Level l = Level.Build(1);
        Level.At(l.player, 0.1f, 0, catZ);
        l.Activate();
        Frames(95);
        Assert.Equal(endZ, l.rat.transform.position.z, 1);
        Assert.True(l.rat.gameObject.activeSelf);
    }

    [Fact]
    public void RatWalksBetweenItsHelpPoints_PastPathChildrenWithoutWaypoint()
    {
        Level l = Level.Build(1);
        // This Decor child comes first in the path and has no waypoint; over 500 frames the rat
        // must still keep between z 3.9 and 5.1.
        l.Go("Decor", l.rat.path).transform.SetSiblingIndex(0);
        Level.At(l.player, 3, 0, 0);
        l.Activate();
        float min = 9, max = 0;
        for (int i = 0; i < 500; i++)
        {
            Engine.Frame(0.02f);
            min = System.Math.Min(min, l.rat.transform.position.z);
            max = System.Math.Max(max, l.rat.transform.position.z);
        }
        Assert.True(min > 3.9f && max < 5.1f, min + ".." + max);
    }

    [Fact]
    public void Job20_People()
    {
        Level l = new Level();
        l.Sounds();
        GameObject path = l.Go("Path"), player = l.Go("PLAYER");
        Level.At(l.Go("P0", path.transform), 0, 0, 0);
        Level.At(l.Go("P1", path.transform), 0, 0, 4);
        Level.At(l.Go("P2", path.transform), 4, 0, 4);
        Optimiser crowd = l.Add<Optimiser>("People");
        crowd.player = player.transform;
        PeopleAI[] men = new PeopleAI[2];
        for (int i = 0; i < 2; i++)
        {
            men[i] = Level.At(l.Go("Man" + i, crowd.transform), 40 * i, 0, 0).AddComponent<PeopleAI>();
            men[i].gameObject.AddComponent<Animator>();
            men[i].path = path.transform;
            men[i].MG = "Push";
        }
        l.Activate();
        // On the path (0,0,0), (0,0,4), (4,0,4) the near man walks 1 unit in 50 frames, while the
        // man 40 units from the player stays off until the player comes near.
        Frames(50);
        Near(new Vector3(0, 0, 1), men[0].transform.position);
        Assert.False(men[1].gameObject.activeSelf);
        float y = men[0].transform.position.y;
        // A push plays the Push sound and scores 20; 20 frames later the animator is off, and a
        // second push does nothing.
        men[0].Push();
        Assert.Contains("sound: Push", Printed());
        Assert.Equal(20, Control.score);
        Animator anim = men[0].GetComponent<Animator>();
        Frames(20);
        Assert.False(anim.enabled);
        men[0].Push();
        Assert.Equal("", Printed());
        Assert.Equal(20, Control.score);
        // 200 frames later the man is walking Forw again at his old height, and over 3000 more
        // frames he passes through exactly three states.
        Frames(200);
        Assert.True(anim.enabled && men[0].stateAI == PeopleAI.StateAI.Forw);
        Assert.Equal(y, men[0].transform.position.y, 3);
        HashSet<PeopleAI.StateAI> seen = new HashSet<PeopleAI.StateAI>();
        for (int i = 0; i < 3000; i++)
        {
            Frames(1);
            seen.Add(men[0].stateAI);
        }
        Assert.Equal(3, seen.Count);
        player.transform.position = new Vector3(40, 0, 0);
        Frames(40);
        Assert.True(men[1].gameObject.activeSelf);
    }

    [Fact]
    public void Job21_Cars()
    {
        Level l = new Level();
        GameObject[] cars = new GameObject[2], bodies = new GameObject[2];
        for (int c = 0; c < 2; c++)
        {
            // i / 2 is integer division, so car c's points lie at (20c, 0, 0), (20c, 0, 6) and
            // (20c + 6, 0, 6); car 0 uses point0..2 and car 1 uses 1point0..2.
            for (int i = 0; i < 3; i++)
                Level.At(l.Go((c == 0 ? "point" : "1point") + i), 6 * (i / 2) + 20 * c, 0, i == 0 ? 0 : 6).AddComponent<BoxCollider>().size = Vector3.one * 0.2f;
            cars[c] = Level.At(l.Go("Car" + c), 20 * c, 0, -2);
            cars[c].AddComponent<BoxCollider>().isTrigger = true;
            bodies[c] = l.Go("Body" + c);
        }
        CarDriver d = cars[0].AddComponent<CarDriver>();
        CarDriver1 d1 = cars[1].AddComponent<CarDriver1>();
        d.car1 = cars[0];
        d.car2 = bodies[0];
        d1.car1 = cars[1];
        d1.car2 = bodies[1];
        d.speedMove = d1.speedMove = 0.05f;
        d.speedRotation = d1.speedRotation = 0.5f;
        d1.start = 2;
        cars[0].AddComponent<CarHit>();
        GameObject player = Level.At(l.Go("PLAYER"), 9, 0, 9);
        player.transform.eulerAngles = new Vector3(0, 45, 0);
        player.AddComponent<Animator>();
        player.AddComponent<CharacterController>().radius = 0.2f;
        player.AddComponent<Char_TP>().enabled = false;
        Prefab("PLAYER1", typeof(Restart));
        Prefab("PLAYER");
        Prefab("WhiteBlood");
        l.Activate();
        // A car logs a point's digit when within 1.2 of it, unless that digit repeats the last
        // one. Over 560 frames car 0 logs 0,1,2,0,1 and car 1, with start 2, logs 2,1,0,2, each
        // body matching its car every frame.
        string[] route = { "", "" };
        for (int s = 0; s < 560; s++)
        {
            Frames(1);
            for (int c = 0; c < 2; c++)
            {
                Assert.Equal(cars[c].transform.position, bodies[c].transform.position);
                for (int i = 0; i < 3; i++)
                    if (Vector3.Distance(cars[c].transform.position, GameObject.Find((c == 0 ? "point" : "1point") + i).transform.position) < 1.2f && !route[c].EndsWith("" + i))
                        route[c] += i;
            }
        }
        Assert.Equal(new[] { "01201", "2102" }, route);
        // Putting the player on car 0 leaves a body with Restart beside the car and a WhiteBlood
        // child. It is still there 97 frames on and gone by 104, when a PLAYER without Restart
        // stands at (9, 0, 9) facing 45 degrees.
        player.transform.position = cars[0].transform.position;
        Frames(2);
        GameObject body = GameObject.Find("PLAYER");
        Assert.NotNull(body.GetComponent<Restart>());
        Near(cars[0].transform.position, body.transform.position, 0.2f);
        Assert.Equal("WhiteBlood", body.transform.GetChild(0).name);
        Frames(95);
        Assert.True(body);
        Frames(7);
        Assert.False(body);
        body = GameObject.Find("PLAYER");
        Assert.Null(body.GetComponent<Restart>());
        Near(new Vector3(9, 0, 9), body.transform.position);
        Assert.Equal(45, body.transform.eulerAngles.y, 1);
    }

    [Fact]
    public void Job22_KnockedCharacters()
    {
        Level l = new Level();
        GameObject man = Level.At(l.Go("Man"), 5, 0, 0), player = Level.At(l.Go("PLAYER"), 0, 0, 0);
        man.transform.eulerAngles = new Vector3(0, 30, 0);
        man.AddComponent<BoxCollider>().isTrigger = true;
        man.AddComponent<CharHit>();
        player.AddComponent<BoxCollider>();
        Prefab("Man1", typeof(Respavn));
        Prefab("Man");
        Prefab("WhiteBlood");
        l.Activate();
        // Moved to x 7, the man survives; once the player touches his trigger he is gone within
        // one frame, leaving a Man1 body at (7, 0, 0) with a child 1.6 above.
        Frames(2);
        man.transform.position = new Vector3(7, 0, 0);
        Frames(2);
        Assert.True(man);
        player.transform.position = new Vector3(7, 0, 0.5f);
        Frames(1);
        Assert.False(man);
        GameObject body = GameObject.Find("Man1");
        Near(new Vector3(7, 0, 0), body.transform.position);
        Near(new Vector3(7, 1.6f, 0), body.transform.GetChild(0).position);
        // The body outlasts 99 frames and is gone by 101. The new Man stands at (5, 0, 0) with yaw
        // 30, the pose he had at activation rather than where he was hit.
        Frames(99);
        Assert.True(body);
        Frames(2);
        Assert.False(body);
        Near(new Vector3(5, 0, 0), GameObject.Find("Man").transform.position);
        Assert.Equal(30, GameObject.Find("Man").transform.eulerAngles.y, 1);
    }
}
