/*
 * Drives the scene built by PlayScene for the tests. Load rebuilds it and resets static state that
 * would carry over between tests. Run steps whole frames for a span of seconds without sleeping,
 * and StartGame, Plane and Server set up common situations.
 */
using System;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Does what play/ does for a test: loads the "play" scene that play/ builds, runs frames, taps.
static class Host
{
    public const float Frame = 1f / 60;

    public static void Load(string url = "")
    {
        // The loader is set before LoadLevel so the rebuilt scene gets this URL. The static flags,
        // the reachability and the sound list are reset next, so nothing carries over from the
        // previous test.
        Application.loader = level => PlayScene.Build(url);
        Application.LoadLevel("play");
        (Application.quit, Application.openedURL, WWWHelper.isOK) = (false, null, true);
        Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
        Run(2 * Frame);
        AudioSource.played.Clear();
    }

    public static GameObject Find(string path) => GameObject.Find("UI Root/Camera/" + path);

    public static T Get<T>(string path) where T : Component => Find(path).GetComponent<T>();

    public static GameObject[] Children(string path)
    {
        var parent = Find(path).transform;
        return Enumerable.Range(0, parent.childCount).Select(i => parent.GetChild(i).gameObject).ToArray();
    }

    public static void Run(float seconds)
    {
        // Rounds to whole frames: 0.35 s is 21 frames and 1.05 s is 63.
        for (int i = 0; i < Math.Round(seconds / Frame); i++) Engine.Step(Frame);
    }

    public static void Click(string path)
    {
        // Unlike Program's click action, this sends OnClick without checking for an enabled
        // BoxCollider.
        Find(path).SendMessage("OnClick");
        Run(Frame);
    }

    public static void Tap(float x, float y)
    {
        Input.Tap(x, y);
        Run(Frame);
    }

    // 等服务器回答
    public static void Until(Func<bool> done)
    {
        // Polls up to 500 times, with a 10 ms sleep and one frame each, giving the server thread
        // about five seconds; the assertion fails if the condition never holds.
        for (int i = 0; i < 500 && !done(); i++)
        {
            Thread.Sleep(10);
            Run(Frame);
        }
        Assert.True(done());
    }

    // 第一次点击暂停按钮, 倒计时后开始; safe: 敌机不会撞到玩家小飞机
    public static void StartGame(bool safe = true)
    {
        Find("uiplay/player/player").GetComponent<BoxCollider>().enabled = !safe;
        Click("uiplay/zanting");
        // The countdown takes about four seconds; 4.05 s adds a few frames past it.
        Run(4.05f);
    }

    // 像 enemyCreate 一样放一架敌机
    public static GameObject Plane(float x, float y, float scale = 1)
    {
        var plane = UnityEngine.Object.Instantiate(Find("uiplay/enemy/enemy1")) as GameObject;
        plane.transform.parent = Find("uiplay/enemy").transform;
        plane.transform.localScale = new Vector3(scale, scale, 1);
        plane.transform.localPosition = new Vector3(x, y, 0);
        plane.AddComponent("enemyMove");
        return plane;
    }

    public static int FreePort()
    {
        // Port 0 lets the system pick a free port, which is read and released for RankServer to
        // bind.
        var listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        var port = ((IPEndPoint)listener.LocalEndpoint).Port;
        listener.Stop();
        return port;
    }

    public static string Server()
    {
        var port = FreePort();
        RankServer.Start(port);
        return $"http://127.0.0.1:{port}/";
    }
}
