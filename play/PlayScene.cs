// The "play" scene as Unity's scene file would hold it: the objects that every GameObject.Find path and
// every inspector field of the scripts name, with their components and values. Positions are UI pixels;
// UI Root has NGUI's scale, 2/Screen.height.
using UnityEngine;

public static class PlayScene
{
    public static void Build(string serverUrl)
    {
        var root = Obj("UI Root", null);
        // With a 720-pixel screen, for example, the scale is 1/360, so a child at local y 360
        // lands at world y 1, and Program.Px multiplies by 360 to get the pixels back.
        root.transform.localScale = Vector3.one * (2f / Screen.height);
        root.AddComponent<Rigidbody>();
        var camera = Obj("Camera", root);
        var uiplay = Obj("uiplay", camera);

        // Parent and child are both named "player": the path "uiplay/player/player" reaches the
        // child, the plane at y -300. "minline" sits at the parent's origin and becomes the
        // midline field of shuzhiCreate and the midLine field of monsterMove and forJump.
        var playerLine = Obj("player", uiplay);
        var midline = Obj("minline", playerLine);
        var player = Obj("player", playerLine, 0, -300);
        Sprite(player, "player");
        // Unity reports trigger contacts only when one of the two objects has a Rigidbody, as the
        // one added next does. Host.StartGame disables this collider so that spawned planes cannot
        // end a test early.
        Box(player, 10, 60).isTrigger = true;
        player.AddComponent<Rigidbody>();
        player.AddComponent<playerMove>().player = player;

        var enemy = Obj("enemy", uiplay);
        enemy.AddComponent<enemyCreate>();
        // Template plane, parked at y 2000 off screen; Host.Plane clones it under "enemy" and adds
        // enemyMove to the copy.
        var enemy1 = Obj("enemy1", enemy, 0, 2000);
        Sprite(enemy1, "enemy1_1");
        enemy1.AddComponent<UISpriteAnimation>().namePrefix = "enemy1";
        Box(enemy1, 20, 40);
        Label(Obj("enemyl", enemy, -390, 2000), "左");
        Label(Obj("enemyr", enemy, 390, 2000), "右");
        Sprite(Obj("Sprite", Obj("shouzuo", enemy, -390, 2000)), "shou");
        Sprite(Obj("Sprite", Obj("shouyou", enemy, 390, 2000)), "shou");

        var tiankong = Obj("tiankong", uiplay);
        var sky = Sound(tiankong, "Sounds/天空");
        tiankong.AddComponent<tiankongSounds>().aSource = sky;

        var bg = Obj("bg", uiplay);
        var bgSuiji = Obj("bgSuiji", bg);
        var numbers = bgSuiji.AddComponent<shuzhiCreate>();
        numbers.shuzhi1 = Obj("shuzhi1", bgSuiji, -250, 520);
        numbers.shuzhi2 = Obj("shuzhi2", bgSuiji, 250, 520);
        foreach (var shuzhi in new[] { numbers.shuzhi1, numbers.shuzhi2 })
        {
            Sprite(shuzhi, shuzhi.name);
            shuzhi.AddComponent<UIAnchor>();
        }
        // These sprites are handed to shuzhiCreate. A test moves xiao1 below the screen and
        // expects it back above the top edge, more than 100 pixels to either side of the midline
        // passed in below.
        numbers.xiao1 = Sprite(Obj("xiao1", bg, -200, 300), "xiao1").gameObject;
        numbers.zhong2 = Sprite(Obj("zhong2", bg, 200, 100), "zhong2").gameObject;
        numbers.da3 = Sprite(Obj("da3", bg, -220, -200), "da3").gameObject;
        numbers.bird = Sprite(Obj("bird", bg, 600, 100), "bird").gameObject;
        numbers.midline = midline;
        var yun2 = Obj("yun2", bg, 0, 300);
        Sprite(yun2, "yun");
        yun2.AddComponent<yunMove>().yun2 = yun2;

        // Each side has a resting point at x ±60 and a jump target at x ±140, y 60. The character
        // starts at -60, on positionl, and the tests expect a jump toward -140 and a landing back
        // between -61 and -59.
        var positionl = Anchor(Obj("positionl", uiplay, -60, 0));
        var targetl = Anchor(Obj("targetl", uiplay, -140, 60));
        var positionr = Anchor(Obj("positionr", uiplay, 60, 0));
        var targetr = Anchor(Obj("targetr", uiplay, 140, 60));
        var monster = Obj("monster", uiplay, -60, 0);
        Sprite(monster, "player_1");
        var move = monster.AddComponent<monsterMove>();
        // The animation prefix starts as "player", matching the first sprite "player_1"; the tests
        // expect "jump" mid-jump and "player" again after landing.
        move.uisa = monster.AddComponent<UISpriteAnimation>();
        move.uisa.namePrefix = "player";
        move.aSource = Sound(monster, "Sounds/跳");
        (move.midLine, move.player, move.positionl, move.targetl, move.positionr, move.targetr) = (midline, player, positionl, targetl, positionr, targetr);
        var jump = Obj("forJump", monster);
        Box(jump, 40, 120);
        jump.AddComponent<Rigidbody>();
        var forJump = jump.AddComponent<forJump>();
        (forJump.midLine, forJump.player, forJump.enemy1, forJump.positionl, forJump.targetl, forJump.positionr, forJump.targetr) = (midline, player, enemy1, positionl, targetl, positionr, targetr);
        forJump.aSource = Sound(jump, "Sounds/加分");
        forJump.l50 = Label(Obj("l50", jump), "+50").gameObject;
        forJump.r50 = Label(Obj("r50", jump), "+50").gameObject;
        // Both "+50" labels start inactive, and GameObject.Find returns only active objects, so
        // the tests and Program.Print see a label only while its bonus shows.
        forJump.l50.SetActive(false);
        forJump.r50.SetActive(false);

        // Five digit sprites 30 pixels apart, with the highest digit on the left; a score of 50
        // reads 0, 0, 0, 5, 0 from wan5 to ge1.
        var score = Obj("fenshu", uiplay, 0, 340).AddComponent<fenshu2>();
        score.wan5 = Sprite(Obj("wan5", score.gameObject, -60, 0), "0").gameObject;
        score.qian4 = Sprite(Obj("qian4", score.gameObject, -30, 0), "0").gameObject;
        score.bai3 = Sprite(Obj("bai3", score.gameObject, 0, 0), "0").gameObject;
        score.shi2 = Sprite(Obj("shi2", score.gameObject, 30, 0), "0").gameObject;
        score.ge1 = Sprite(Obj("ge1", score.gameObject, 60, 0), "0").gameObject;

        // 结束面板, 上传面板, 排行榜: 在屏幕外, 由 TweenPosition 移进来
        var uiend = Panel(camera, "uiend", 0, 2000);
        var win = Obj("win", uiend, 0, 200);
        Sprite(win, "win");
        Sound(win, "Sounds/胜利");
        win.SetActive(false);
        // Each panel's TweenPosition starts disabled, and its to field is left at zero. Once it is
        // enabled, one Update moves the panel to its parent's centre and disables the tween again.
        // The variable name holds the uiupload1 panel.
        var name = Panel(camera, "uiupload1", 0, -2000);
        var board = Panel(camera, "uizpaihang", 2000, 0);
        // Program's click action reaches an object only through an enabled BoxCollider, so each
        // clickable object gets one.
        var upload = Obj("upload", uiend, 0, -100);
        Box(upload, 200, 80);
        var showName = upload.AddComponent<uiupload>();
        (showName.win, showName.uiupload1, showName.uiend) = (win, name, uiend);
        var lianwang = Label(Obj("lianwang", name, 0, 100), "请连接网络").gameObject;
        lianwang.SetActive(false);
        var ok = Obj("qrsc", name, 0, -100);
        Box(ok, 200, 80);
        ok.AddComponent<UIButton>();
        // This UIButton has no target, and its OnClick does nothing when target is null, so only
        // uiuploadQrsc acts on the OnClick message.
        var qrsc = ok.AddComponent<uiuploadQrsc>();
        (qrsc.label, qrsc.lianwang, qrsc.uiupload1, qrsc.uizpaihang, qrsc.camera) = (Label(Obj("label", name), "").gameObject, lianwang, name, board, camera);
        var title = Label(Obj("label", board, 0, 350), "排行榜").gameObject;
        var grid = Obj("grid", board, 0, 250);
        grid.AddComponent<uizpaihangGrid>().label = title;
        grid.SetActive(false);
        var back = Obj("fanhui", board, 0, -400);
        Box(back, 200, 80);
        var fanhui = back.AddComponent<uizpaihangFanhui>();
        (fanhui.uizpaihang1, fanhui.uiend, fanhui.uiupload1) = (board, uiend, name);
        // Row template, parked at x 5000. ShowRank clones it and writes the name into its own
        // label and the score into child 0, so "score" must stay its first child.
        var row = Obj("item", camera, 5000, 0);
        Label(row, "").gameObject.AddComponent<uizpaihangItem>();
        Label(Obj("score", row, 200, 0), "");

        // 更多应用: 列表在结束面板上, 模板在屏幕外
        var app = Obj("appItem", camera, -5000, 0);
        Box(app, 500, 90);
        var item = app.AddComponent<ItemScript>();
        // Children are read by index: Program.Print takes child 0 as the icon sprite, 1 as the
        // name and 2 as the message, so icon, name and msg must be created in this order.
        item.iconSprite = Sprite(Obj("icon", app, -200, 0), "");
        item.labAppName = Label(Obj("name", app, 0, 20), "");
        item.labMessage = Label(Obj("msg", app, 0, -20), "");
        var button = app.AddComponent<UIButton>();
        (button.target, button.method) = (item, "OnButtonClick");
        // ShowApps places the clones under "apps", at y -250 on the end panel, 100 pixels apart.
        var cameraScript = camera.AddComponent<NewBehaviourScript>();
        (cameraScript.url, cameraScript.grid, cameraScript.item) = (serverUrl, grid, row);
        (cameraScript.appGrid, cameraScript.appItem, cameraScript.appAtlas) = (Obj("apps", uiend, 0, -250), app, camera.AddComponent<UIAtlas>());

        // 暂停按钮: 开始时在中间, 显示 "kaishi" 和 muban
        var muban = Sprite(Obj("muban", uiplay), "muban").gameObject;
        var daojishi = Obj("daojishi", uiplay);
        Sprite(daojishi, "33");
        daojishi.AddComponent<TweenScale>().to = new Vector3(1.5f, 1.5f, 1);
        daojishi.SetActive(false);
        var pause = Obj("zanting", uiplay, 450, 320);
        // Program.Print reports the pause button as hidden once its x scale drops below 0.01.
        pause.transform.localScale = new Vector3(1.5f, 1.5f, 1.5f);
        var control = pause.AddComponent<zantingControl>();
        control.uis = Sprite(pause, "kaishi");
        control.bc = Box(pause, 110, 110);
        pause.AddComponent<UIAnchor>().side = UIAnchor.Side.Center;
        Sound(pause, null);
        (control.uiend, control.win, control.daojishi, control.muban, control.bgSuiji, control.enemy) = (uiend, win, daojishi, muban, bgSuiji, enemy);
        (control.acAnniu, control.acGo, control.acDaojishi) = (Clip("Sounds/按钮"), Clip("Sounds/go"), Clip("Sounds/倒计时"));
    }

    /// <summary>
    /// The parent is set before the position, so x and y are local pixels from the parent's origin;
    /// a null parent leaves the object at the top of the scene.
    /// </summary>
    static GameObject Obj(string name, GameObject parent, float x = 0, float y = 0)
    {
        var go = new GameObject(name);
        if (parent != null) go.transform.parent = parent.transform;
        go.transform.localPosition = new Vector3(x, y, 0);
        return go;
    }

    static GameObject Panel(GameObject parent, string name, float x, float y)
    {
        var panel = Obj(name, parent, x, y);
        panel.AddComponent<TweenPosition>().enabled = false;
        return panel;
    }

    static UISprite Sprite(GameObject go, string spriteName)
    {
        var sprite = go.AddComponent<UISprite>();
        sprite.spriteName = spriteName;
        return sprite;
    }

    static UILabel Label(GameObject go, string text)
    {
        var label = go.AddComponent<UILabel>();
        label.text = text;
        return label;
    }

    static BoxCollider Box(GameObject go, float width, float height)
    {
        var box = go.AddComponent<BoxCollider>();
        box.size = new Vector3(width, height, 0);
        return box;
    }

    static GameObject Anchor(GameObject go)
    {
        go.AddComponent<UIAnchor>();
        return go;
    }

    /// <summary>
    /// A clip is only a name, its resource path; AudioSource.played lists such names, as in the
    /// tests' "Sounds/go".
    /// </summary>
    static AudioClip Clip(string name) => name == null ? null : new AudioClip { name = name };

    static AudioSource Sound(GameObject go, string clip)
    {
        var source = go.AddComponent<AudioSource>();
        source.clip = Clip(clip);
        return source;
    }
}
