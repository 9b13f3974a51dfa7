// Starts a level as Unity would and plays it on commands read from standard input, printing the HUD after each.
// Leaving the level ends it at the level select, with the menu's scoreboard.
// usage: Example LEVEL(mine|harbour|shark) [campaign|skirmish] [settings.json]
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;

public static class Program
{
    public static int Main(string[] args)
    {
        string level = args.Length > 0 ? args[0] : "mine";
        string mode = args.Length > 1 ? args[1] : "campaign";
        if (level != "mine" && level != "harbour" && level != "shark" || mode != "campaign" && mode != "skirmish")
        {
            Console.Error.WriteLine("usage: Example mine|harbour|shark [campaign|skirmish] [settings.json]");
            return 2;
        }
        PlayerPrefs.SetInt("gamemode", mode == "skirmish" ? 1 : 0);
        if (args.Length > 2)
        {
            // what the settings server sends after the menu scene has set the defaults and before a level loads
            Global.OnAwake();
            Global.SetVars(File.ReadAllText(args[2]));
            Global.SetLevels();
        }
        // as the level select does: a level starts only with a life left (a new player starts full; lives come back with time)
        new GameObject("LifeTimer").AddComponent<LifeTimerNew>();
        Host.Step(0f);
        if (PlayerPrefs.GetInt("lifeamount") <= 0)
        {
            Console.WriteLine("No lives left: a life comes back after a while.");
            return 1;
        }
        GameScene scene = SceneBuilder.Build(level);
        Console.WriteLine(scene.Hud());

        var c = CultureInfo.InvariantCulture;
        Vector2 touchAt = new Vector2(Screen.width * 0.25f, Screen.height * 0.5f);
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            string[] w = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (w.Length == 0 || w[0].StartsWith("#")) continue;
            Console.WriteLine("> " + line.Trim());
            try
            {
                switch (w[0])
                {
                    case "wait": Host.Run(float.Parse(w[1], c)); Input.Clear(); break;
                    case "key":
                        KeyCode k = (KeyCode)Enum.Parse(typeof(KeyCode), w[1], true);
                        Input.SetKey(k, true); Host.Step(0.02f); Input.SetKey(k, false); break;
                    case "button": Input.SetButton(w[1], true); Host.Step(0.02f); Input.SetButton(w[1], false); break;
                    case "axis": Input.SetAxis(string.Join(" ", w, 1, w.Length - 2), float.Parse(w[w.Length - 1], c)); break;
                    case "touch":
                        touchAt = new Vector2(float.Parse(w[1], c), float.Parse(w[2], c));
                        Input.SetTouches(new Touch { position = touchAt, phase = TouchPhase.Began }); Host.Step(0.02f);
                        Input.SetTouches(new Touch { position = touchAt, phase = TouchPhase.Ended }); Host.Step(0.02f); Input.SetTouches(); break;
                    case "drag":
                        Vector2 d = new Vector2(float.Parse(w[1], c), float.Parse(w[2], c));
                        touchAt += d;
                        Input.SetTouches(new Touch { position = touchAt, deltaPosition = d, phase = TouchPhase.Moved }); Host.Step(0.02f); Input.SetTouches(); break;
                    case "click":
                        GameObject b = GameObject.Find(w[1]);
                        if (b == null) Console.WriteLine("no active object " + w[1]); else b.SendMessage("OnClick"); break;
                    case "scene": Console.WriteLine(scene.Census()); break;
                    case "quit": return 0;
                    default: Console.WriteLine("commands: wait S | key NAME | button NAME | axis NAME V | touch X Y | drag DX DY | click OBJECT | scene | quit"); break;
                }
            }
            catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException || e is ArgumentException)
            {
                Console.WriteLine("bad command: " + e.Message);
            }
            Console.WriteLine(scene.Hud());
            if (Global.currentScreen == "levelselect")
            {
                // the game left the level for the level select, where the menu's scoreboard shows the saved scores
                TextMesh[] board = SceneBuilder.ScoreBoard();
                Host.Step(0.02f);
                Console.WriteLine("level select, saved scores: " + string.Join(" | ", board.Select(t => t.gameObject.name + " " + t.text)));
                return 0;
            }
        }
        return 0;
    }
}
