// Stand-in for the game's server (the score board and the studio's app list), on HttpListener at
// 127.0.0.1 and the port given as argument. POST <address>upload with form fields name and score keeps
// the score and answers the board, best first, a line "name score" each; GET <address>apps answers
// apps.json beside it. Scores are kept in memory only.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using System.Web;

public static class RankServer
{
    public static void Main(string[] args)
    {
        var listener = Start(int.Parse(args[0]));
        Console.WriteLine("RankServer stand-in at " + listener.Prefixes.First());
        Thread.Sleep(Timeout.Infinite);
    }

    public static HttpListener Start(int port)
    {
        var listener = new HttpListener();
        listener.Prefixes.Add($"http://127.0.0.1:{port}/");
        listener.Start();
        var scores = new List<(string name, int score)>();
        var apps = File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "apps.json"));
        new Thread(() =>
        {
            while (listener.IsListening)
            {
                try
                {
                    Answer(listener.GetContext(), scores, apps);
                }
                catch (HttpListenerException)
                {
                    return;
                }
            }
        }) { IsBackground = true }.Start();
        return listener;
    }

    static void Answer(HttpListenerContext context, List<(string name, int score)> scores, string apps)
    {
        var request = context.Request;
        var (status, text) = (404, "not found");
        if (request.HttpMethod == "GET" && request.Url.AbsolutePath == "/apps")
            (status, text) = (200, apps);
        else if (request.HttpMethod == "POST" && request.Url.AbsolutePath == "/upload")
        {
            var form = HttpUtility.ParseQueryString(new StreamReader(request.InputStream).ReadToEnd());
            if (form["name"] == null || !int.TryParse(form["score"], out var score))
                (status, text) = (400, "name and score wanted");
            else
                lock (scores)
                {
                    scores.Add((form["name"], score));
                    (status, text) = (200, string.Join("\n", scores.OrderByDescending(s => s.score).Select(s => $"{s.name} {s.score}")));
                }
        }
        var body = Encoding.UTF8.GetBytes(text);
        context.Response.StatusCode = status;
        context.Response.ContentType = "text/plain; charset=utf-8";
        context.Response.OutputStream.Write(body);
        context.Response.Close();
    }
}
