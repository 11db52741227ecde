/*
 * Fetches the app list from url + "apps" when it starts and adds one row per app under appGrid.
 * Every frame it copies zantingControl.score, and on the first frame in the jieshu state it saves
 * a new best to PlayerPrefs. HandleUpLoad posts the name and score to url + "upload", and ShowRank
 * turns the reply into board rows.
 */
using UnityEngine;
using Newtonsoft.Json;

public class NewBehaviourScript : MonoBehaviour {
	public static int score;//分数
	public static bool isWin;
	public static bool isUpload;
	public static bool isZpaihang;
	public string url;//服务器地址, 在场景里设置
	public GameObject grid;//排行榜
	public GameObject item;
	public GameObject appGrid;//更多应用
	public GameObject appItem;
	public UIAtlas appAtlas;
	bool isEnd;
	// Use this for initialization
	void Start () {
		isWin = false;
		StartCoroutine(WWWHelper.Request(url + "apps", null, ShowApps));
	}
	
	// Update is called once per frame
	void Update () {
		score = (int)zantingControl.score;
		if(zantingControl.gamestate == zantingControl.gameState.jieshu && !isEnd)
		{//游戏结束时比较最高分
			isEnd = true;
			// The comparison is strictly greater, so equalling the best is no win; with no saved
			// best, GetInt gives 0.
			isWin = score > PlayerPrefs.GetInt("best");
			if(isWin)
			{
				PlayerPrefs.SetInt("best", score);
			}
		}
	}

	void HandleUpLoad()
	{
		WWWForm form = new WWWForm();
		form.AddField("name", uiuploadQrsc.name1);
		form.AddField("score", score.ToString());
		grid.SetActive(true);
		StartCoroutine(WWWHelper.Request(url + "upload", form, ShowRank));
	}

	void ShowRank(string text)
	{//每行 "名字 分数"
		foreach(string line in text.Split('\n'))
		{
			// Splitting at the last space lets names hold spaces: "a b 150" gives the name "a b"
			// and the score "150". Lines with no space are skipped.
			int i = line.LastIndexOf(' ');
			if(i < 0)
			{
				continue;
			}
			GameObject go = Instantiate(item) as GameObject;
			go.transform.parent = grid.transform;
			go.GetComponent<UILabel>().text = line.Substring(0, i);
			go.transform.GetChild(0).GetComponent<UILabel>().text = line.Substring(i + 1);
		}
	}

	void ShowApps(string text)
	{
		AppJsonModel model = JsonConvert.DeserializeObject<AppJsonModel>(text);
		for(int i = 0; i < model.Apps.Length; i++)
		{
			GameObject go = Instantiate(appItem) as GameObject;
			go.name = model.Apps[i].app_id;
			go.transform.parent = appGrid.transform;
			go.transform.localPosition = new Vector3(0, -100 * i, 0);
			go.GetComponent<ItemScript>().SetAppInfo(model.Apps[i], appAtlas);
		}
	}
}
