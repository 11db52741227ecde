/*
 * Lets the player submit a name. The label starts with name1. Update overwrites it with failure
 * text once WWWHelper reports failure. On click, a valid name is stored in name1, the camera is
 * asked to upload, and the ranking panel's tween starts.
 */
using UnityEngine;

public class uiuploadQrsc : MonoBehaviour {
	public static string name1 = "输入姓名";
	public GameObject label;
	// Use this for initialization
	void Start () {
		uil = label.GetComponent<UILabel>();
		bc = this.GetComponent<BoxCollider>();
		uib = this.GetComponent<UIButton>();
		uil.text = name1;
	}
	public UILabel uil;
	public BoxCollider bc;
	public UIButton uib;
	public GameObject lianwang;
	// Update is called once per frame
	int failuresShown=0;
	void Update () {
		// failuresShown limits the failure text to one write; OnClick resets it to zero after
		// sending, so a later failure is shown again.
		if(failuresShown==0)
		{
		if(!WWWHelper.isOK)
		{
			uil.text = "上传失败";
			failuresShown++;
		}
		}
	}

	public GameObject uiupload1;
	public GameObject uizpaihang;
	public GameObject camera;
	void OnClick()
	{
		if(Application.internetReachability == NetworkReachability.NotReachable)
		{
			lianwang.SetActive(true);
		}
		else if((Application.internetReachability == NetworkReachability.ReachableViaCarrierDataNetwork) ||(Application.internetReachability == NetworkReachability.ReachableViaLocalAreaNetwork)) //得到网络连接状态
		{
			// These checks reject the default text, blank input and the failure text, so none of
			// them is sent as a name.
			if(uil.text == "输入姓名")
			{
				return ;
			}
			else if(uil.text.Trim()==string.Empty)
			{
				return;
			}
			else if(uil.text == "上传失败")
			{
				return;
			}
			else
			{
			name1 = uil.text;
		camera.SendMessage("HandleUpLoad");
		failuresShown=0;
		uizpaihang.GetComponent<TweenPosition>().enabled=true;
		uiupload1.GetComponent<TweenPosition>().enabled = false;
			NewBehaviourScript.isZpaihang = true;
			}
		}
	}
}
