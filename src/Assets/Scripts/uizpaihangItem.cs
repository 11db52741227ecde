using UnityEngine;

public class uizpaihangItem : MonoBehaviour {

	// Use this for initialization
	void Start () {
		// Highlights the row matching the last submitted name. It is checked once, at Start.
		if(this.GetComponent<UILabel>().text == uiuploadQrsc.name1)
		{
			this.GetComponent<UILabel>().color = Color.red;
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
