/*
 * On click, clears the shared upload flag, starts one panel's position tween and stops another's,
 * then after one second sets the win object's scale to one in x and y.
 */
using UnityEngine;
using System.Collections;

public class uiupload : MonoBehaviour {
	public GameObject win;
	public GameObject uiupload1;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnClick()
	{
		NewBehaviourScript.isUpload=false;
		uiupload1.GetComponent<TweenPosition>().enabled=true;
		this.uiend.GetComponent<TweenPosition>().enabled=false;
		
		StartCoroutine(xianshiWin());
	}

	public GameObject uiend;
	IEnumerator xianshiWin()
	{
		yield return new WaitForSeconds(1);
		win.transform.localScale = new Vector3(1,1,0);
	}
}
