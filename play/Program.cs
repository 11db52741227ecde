// The host's part of Unity, no more: loads the "play" scene, runs the frames at 60 a second and hands
// the player's actions (one a line on standard input) to the scripts, then prints what the screen shows.
// Usage: dotnet run --project play -- SERVER_URL   (the game server's address, e.g. the RankServer stand-in)
using System;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using UnityEngine;

public static class Program
{
    /// <summary>
    /// One frame's time step. The "wait" action turns seconds into frames with it, so "wait 1.5"
    /// runs Math.Round(1.5 * 60) = 90 frames.
    /// </summary>
    const float Frame = 1f / 60;

    public static void Main(string[] args)
    {
        var url = args.Length > 0 ? args[0] : "";
        // Level loads made by the scripts rebuild the scene through this loader with the same URL;
        // the first build is made directly.
        Application.loader = level => PlayScene.Build(url);
        PlayScene.Build(url);
        // Run counts frames, not seconds, so this runs one frame and the scripts have run once
        // before the first print; each action below does the same.
        Run(1);
        Print();
        string line;
        // The session ends at the end of input or once a script sets Application.quit, as the
        // tests expect Escape to do while paused.
        while (!Application.quit && (line = Console.ReadLine()) != null)
        {
            // The line splits into at most three parts, so the last keeps its spaces: "type
            // uiupload1/label my name" sets the text "my name".
            var words = line.Trim().Split(' ', 3);
            switch (words[0])
            {
                case "click":
                    var target = Find(words[1]);
                    // Only an object with an enabled BoxCollider takes a click. The click then
                    // sends OnClick, or the named message, to every script on that object.
                    if (target != null && target.GetComponent<BoxCollider>()?.enabled == true)
                        target.SendMessage(words.Length > 2 ? words[2] : "OnClick");
                    else
                        Console.WriteLine("(nothing to click at " + words[1] + ")");
                    Run(1);
                    break;
                case "touch":
                    Input.Tap(float.Parse(words[1]), float.Parse(words[2]));
                    Run(1);
                    break;
                case "key":
                    Input.Press(Enum.Parse<KeyCode>(words[1]));
                    Run(1);
                    break;
                case "type":
                    Find(words[1]).GetComponent<UILabel>().text = words.Length > 2 ? words[2] : "";
                    Run(1);
                    break;
                case "net":
                    // Only sets the flag, without running a frame; the scripts see it from the
                    // next action on.
                    Application.internetReachability = words[1] == "off" ? NetworkReachability.NotReachable : NetworkReachability.ReachableViaLocalAreaNetwork;
                    break;
                case "wait":
                    Run((int)Math.Round(float.Parse(words[1]) / Frame));
                    break;
                default:
                    Console.WriteLine("actions: click PATH [MESSAGE], touch X Y, key Escape, type PATH TEXT, net off|on, wait SECONDS");
                    // Unknown actions skip both the echo and the print.
                    continue;
            }
            Console.WriteLine("> " + line);
            Print();
        }
        if (Application.quit) Console.WriteLine("quit");
    }

    // 每秒 60 帧
    static void Run(int frames)
    {
        // Paces frames to wall time: after frame i it sleeps until i/60 s since the start. At
        // frame 3 with 40 ms gone it sleeps 50 - 40 = 10 ms; a late frame does not sleep, and
        // later frames run back to back until they catch up.
        var clock = Stopwatch.StartNew();
        for (int i = 1; i <= frames && !Application.quit; i++)
        {
            Engine.Step(Frame);
            var ahead = i * Frame * 1000 - clock.ElapsedMilliseconds;
            if (ahead > 0) Thread.Sleep((int)ahead);
        }
    }

    // 路径从 UI Root/Camera 下开始
    static GameObject Find(string path) => GameObject.Find("UI Root/Camera/" + path);

    /// <summary>
    /// Inverts UI Root's scale: a world y of 0.5 on a 720-pixel screen is 180 pixels from the
    /// centre.
    /// </summary>
    static Vector3 Px(GameObject go) => go.transform.position * (Screen.height / 2f);

    static bool OnScreen(GameObject go)
    {
        var p = Px(go);
        // Visible means active, and within half the screen of its centre on each axis. Panels
        // parked at 2000 therefore count as hidden until they are moved in.
        return go.activeInHierarchy && Math.Abs(p.x) <= Screen.width / 2 && Math.Abs(p.y) <= Screen.height / 2;
    }

    /// <summary>
    /// An unknown path gives an empty array rather than null.
    /// </summary>
    static GameObject[] Children(string path) =>
        Find(path) is GameObject go ? Enumerable.Range(0, go.transform.childCount).Select(i => go.transform.GetChild(i).gameObject).ToArray() : new GameObject[0];

    static string Text(GameObject go) => go.GetComponent<UILabel>().text;

    static void Print()
    {
        var digits = string.Concat(new[] { "wan5", "qian4", "bai3", "shi2", "ge1" }.Select(d => Find("uiplay/fenshu/" + d).GetComponent<UISprite>().spriteName));
        Console.WriteLine($"  state {zantingControl.gamestate}  time {zantingControl.gameTime:0.0}  maxTime {zantingControl.maxTime:0.0}  score {digits}");
        var pause = Find("uiplay/zanting");
        // Lists only the objects here that are on screen, each by the last part of its path; the
        // countdown also shows its sprite name.
        var shown = new[] { "uiplay/muban", "uiplay/daojishi", "uiend", "uiend/win", "uiupload1", "uiupload1/lianwang", "uizpaihang", "uiplay/monster/forJump/l50", "uiplay/monster/forJump/r50" }
            .Where(p => Find(p) is GameObject go && OnScreen(go)).Select(p => p == "uiplay/daojishi" ? "countdown " + Find(p).GetComponent<UISprite>().spriteName : p.Split('/').Last());
        Console.WriteLine($"  pause button {(pause.transform.localScale.x < 0.01f ? "hidden" : pause.GetComponent<UISprite>().spriteName)}  shown: {string.Join(", ", shown)}");
        var monster = Find("uiplay/monster");
        var anim = monster.GetComponent<UISpriteAnimation>();
        Console.WriteLine($"  character {Px(monster)} {(anim.enabled ? anim.namePrefix : "still")}  player's plane {Px(Find("uiplay/player/player"))}");
        var enemies = Children("uiplay/enemy").Where(OnScreen);
        // Children of "enemy" with enemyMove are planes, marked "large" when scaled above 1; those
        // with shuzhiMove are the falling texts.
        var planes = enemies.Where(go => go.GetComponent<enemyMove>() != null).Select(go => Px(go) + (go.transform.localScale.x > 1 ? " large" : ""));
        var texts = enemies.Where(go => go.GetComponent<shuzhiMove>() != null).Select(go => Text(go) + " " + Px(go));
        Console.WriteLine($"  planes: {string.Join(", ", planes)}  texts: {string.Join(", ", texts)}");
        var background = new[] { "xiao1", "zhong2", "da3", "bird", "yun2" }.Select(n => n + " " + Px(Find("uiplay/bg/" + n)));
        var copies = Children("uiplay/bg/bgSuiji").Count(go => go.GetComponent<shuzhiMove>() != null && OnScreen(go));
        var sky = Find("uiplay/tiankong").GetComponent<AudioSource>().enabled ? "on" : "off";
        Console.WriteLine($"  {string.Join("  ", background)}  falling copies {copies}  sky sound {sky}");
        if (OnScreen(Find("uiupload1")))
            Console.WriteLine($"  name: \"{Text(Find("uiupload1/label"))}\"");
        // A row whose label has a green component of 0 is marked red.
        var rows = Children("uizpaihang/grid").Select(go => Text(go) + " " + Text(go.transform.GetChild(0).gameObject) + (go.GetComponent<UILabel>().color.g == 0 ? " (red)" : ""));
        if (OnScreen(Find("uizpaihang")))
            Console.WriteLine($"  {Text(Find("uizpaihang/label"))}: {string.Join(" | ", rows)}");
        var apps = Children("uiend/apps").Select(go => $"{go.name}: {Text(go.transform.GetChild(1).gameObject)} - {Text(go.transform.GetChild(2).gameObject)} [{go.transform.GetChild(0).GetComponent<UISprite>().spriteName}]");
        if (OnScreen(Find("uiend")))
            Console.WriteLine($"  more apps: {string.Join(" | ", apps)}");
        if (GUI.drawn.Count > 0)
            Console.WriteLine($"  GUI: {string.Join(" ", GUI.drawn)}");
        if (AudioSource.played.Count > 0)
            Console.WriteLine($"  sounds: {string.Join(", ", AudioSource.played)}");
        // Sounds and the opened URL are cleared after each print, so each print shows only what
        // happened since the previous one.
        AudioSource.played.Clear();
        if (Application.openedURL != null)
            Console.WriteLine($"  opened {Application.openedURL}");
        Application.openedURL = null;
    }
}
