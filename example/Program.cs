// The start: does the engine's part for the level scene and no more. It builds `cottageLevel`,
// then plays a user who presses the mouse and drags the on-screen stick forward, running frames of
// 0.02 s and printing one line a second. Arguments: mission level (1) and seconds (30).
using System;
using System.Globalization;
using UnityEngine;

public static class Program
{
    public static void Main(string[] args)
    {
        int level = args.Length > 0 ? int.Parse(args[0]) : 1;
        float seconds = args.Length > 1 ? float.Parse(args[1], CultureInfo.InvariantCulture) : 30;
        Level l = Level.Build(level);
        l.Activate();
        Vector3 press = new Vector3(300, 200, 0);
        Input.mousePosition = press;
        Input.SetMouseButton(0, true);
        int frames = (int)Math.Round(seconds / 0.02f);
        for (int f = 1; f <= frames; f++)
        {
            if (f == 2)
            {
                Input.mousePosition = press + new Vector3(0, Screen.height / 8, 0);
            }
            Engine.Frame(0.02f);
            if (f % 50 == 0)
            {
                string state = l.win.gameObject.activeSelf ? "mission won" : l.control.LoseMenu.activeSelf ? "game lost" : "playing";
                Console.WriteLine("{0,3}s cat {1} {2} Energy:{3} coins:{4} {5}", f / 50, l.player.transform.position,
                    l.control.textHealth.text, Control.Energy, l.control.coinsText.text, state);
            }
        }
    }
}
