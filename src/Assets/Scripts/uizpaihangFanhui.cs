using UnityEngine;

public class uizpaihangFanhui : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	public GameObject uizpaihang1;
	public GameObject uiend;
	public GameObject uiupload1;
	void OnClick()
	{
		uizpaihang1.GetComponent<TweenPosition>().enabled=true;
		uiupload1.GetComponent<TweenPosition>().enabled=false;
		NewBehaviourScript.isZpaihang = false;
		// Statics such as isZpaihang survive the scene reload, so it is cleared first.
		Application.LoadLevel("play");
	}
}
