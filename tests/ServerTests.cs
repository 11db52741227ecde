/*
 * Drives the Unity scene through `Host` to test the leaderboard upload, name checks, the
 * server-fed app list and behaviour with no server. Each test loads the scene, optionally against
 * a server from `Host.Server()`, sets label text or static game state, clicks controls by path,
 * then steps frames until an asynchronous result appears. `zantingControl.score` must be set
 * before clicking upload, since each upload carries the current score.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class ServerTests
{
    static UILabel NameLabel => Host.Get<UILabel>("uiupload1/label");

    static string[] Rows(int child) => Host.Children("uizpaihang/grid").Select(row => row.transform.GetChild(child).GetComponent<UILabel>().text).ToArray();

    [Fact]
    public void UploadFillsTheLeaderboardBestFirstWithTheOwnNameRedAndBackReloads()
    {
        var url = Host.Server();
        // Each tuple is a name, its score and the row count expected once that upload lands, so
        // the second pass waits for two rows.
        foreach (var (name, score, rows) in new[] { ("小明", 100, 1), ("小红", 300, 2) })
        {
            Host.Load(url);
            zantingControl.score = score;
            Host.Click("uiend/upload");
            Assert.Equal(Vector3.zero, Host.Find("uiupload1").transform.localPosition);
            NameLabel.text = name;
            Host.Click("uiupload1/qrsc");
            Assert.Contains("上传中..", GUI.drawn);
            Host.Until(() => Host.Children("uizpaihang/grid").Length == rows);
        }
        Host.Run(Host.Frame);
        var grid = Host.Children("uizpaihang/grid");
        Assert.Equal(new[] { "小红", "小明" }, grid.Select(row => row.GetComponent<UILabel>().text));
        Assert.Equal(new[] { "300", "100" }, grid.Select(row => row.transform.GetChild(0).GetComponent<UILabel>().text));
        // The most recently uploaded name, 小红, is red and the other is white, even though it is
        // sorted first by score.
        Assert.Equal(new[] { Color.red, new Color(1, 1, 1) }, grid.Select(row => row.GetComponent<UILabel>().color));
        // Rows are stacked 50 units apart downward, starting at y = 0.
        Assert.Equal(new[] { 0f, -50f }, grid.Select(row => row.transform.localPosition.y));
        Assert.Equal("上传成功", Host.Get<UILabel>("uizpaihang/label").text);
        Assert.Equal(Vector3.zero, Host.Find("uizpaihang").transform.localPosition);
        Host.Click("uizpaihang/fanhui");
        Assert.Null(Host.Find("uizpaihang/grid"));
        Assert.Equal(zantingControl.gameState.zanting, zantingControl.gamestate);
    }

    [Fact]
    public void NameIsRefusedWhenPlaceholderBlankOrFailedAndWithoutNetwork()
    {
        Host.Load();
        // Three names are rejected: the placeholder text, a whitespace-only name, and the failure
        // message itself.
        foreach (var name in new[] { "输入姓名", "  ", "上传失败" })
        {
            NameLabel.text = name;
            Host.Click("uiupload1/qrsc");
            Assert.Null(Host.Find("uizpaihang/grid"));
        }
        // A valid name with no network shows the `lianwang` child instead of uploading.
        Application.internetReachability = NetworkReachability.NotReachable;
        NameLabel.text = "小明";
        Host.Click("uiupload1/qrsc");
        Assert.NotNull(Host.Find("uiupload1/lianwang"));
        Assert.Null(Host.Find("uizpaihang/grid"));
    }

    [Fact]
    public void MoreAppsListsTheServersAppsAndOpensTheClickedOne()
    {
        Host.Load(Host.Server());
        Host.Until(() => Host.Children("uiend/apps").Length == 2);
        var items = Host.Children("uiend/apps").Select(go => go.GetComponent<ItemScript>()).ToArray();
        Assert.Equal(new[] { "飞机大战", "跳跃小怪" }, items.Select(i => i.labAppName.text));
        Assert.Equal(new[] { "躲开敌机, 一直飞下去", "点一下就跳" }, items.Select(i => i.labMessage.text));
        Assert.Equal(new[] { "feiji", "tiaoyue" }, items.Select(i => i.iconSprite.spriteName));
        Assert.NotNull(items[1].iconSprite.atlas);
        Host.Click("uiend/apps/tiaoyue");
        Assert.Equal("https://example.com/apps/tiaoyue", Application.openedURL);
    }

    [Fact]
    public void WithTheServerDownTheListStaysEmptyAndOnlyTheUploadFails()
    {
        // `FreePort` supplies a port with nothing listening, so every request fails.
        Host.Load($"http://127.0.0.1:{Host.FreePort()}/");
        NameLabel.text = "小明";
        // Thirty frames with 10 ms sleeps give the failed app-list request time to finish without
        // filling the list or touching the name label.
        for (int i = 0; i < 30; i++)
        {
            System.Threading.Thread.Sleep(10);
            Host.Run(Host.Frame);
        }
        Assert.Empty(Host.Children("uiend/apps"));
        Assert.Equal("小明", NameLabel.text);
        Host.Click("uiupload1/qrsc");
        // A failed upload is reported by writing 上传失败 into the name label.
        Host.Until(() => NameLabel.text == "上传失败");
    }
}
