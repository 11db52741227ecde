/*
 * Stacks the ranking rows every frame and shows a blinking uploading label until a row arrives.
 */
using UnityEngine;

public class uizpaihangGrid : MonoBehaviour {
	int count;
	public GameObject label;
	float tim=0;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		count = this.transform.childCount;
		for(int i=0;i<count;i++)
		{
			// Rows sit 50 units apart going down, so child 2 is at y = -100.
			this.transform.GetChild(i).localPosition = new Vector3(0,-50*i,0);
		}

		if(count>1)
		{
			UILabel ui = label.GetComponent<UILabel>();
			ui.text = "上传成功";
		}
		tim+=Time.deltaTime;
	}
	void OnGUI()
	{
		GUIStyle gStyle = new GUIStyle();
		gStyle.normal.textColor = new Color(1,1,1);
		gStyle.fontSize=30;
		if(count<1)
		{
			// Whole seconds of tim alternate between the two labels: at 2.5 s, (int)tim is 2,
			// which is even, so the two-dot text shows.
			if((int)tim%2==0)
			{
					GUI.Label(new Rect(Screen.width/2-50, Screen.height/2, 100, 100),"上传中..",gStyle);
			}
			else
			{
				GUI.Label(new Rect(Screen.width/2-50, Screen.height/2, 100, 100),"上传中.",gStyle);
			}
		}
	}
}
