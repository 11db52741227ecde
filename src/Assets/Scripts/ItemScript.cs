/*
 * Shows one app entry in a list item and opens the entry's URL when the item's button is clicked.
 */
using UnityEngine;

public class ItemScript : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public UISprite iconSprite;
	public UILabel labAppName;
	public UILabel labMessage;

	private AppInfo appInfo;

	public void SetAppInfo(AppInfo info,UIAtlas uiAtlas)
	{
		appInfo = info;

		labAppName.text = info.app_name;
		labMessage.text = info.app_msg;
		
		iconSprite.atlas = uiAtlas;
		// The app id is used as the sprite name inside the atlas that is passed in.
		iconSprite.spriteName = info.app_id;
	}

	public void OnButtonClick()
	{
		Debug.Log( appInfo.app_url );
		HelperForPlatform.OpenUrl( appInfo.app_url );
	}
}
