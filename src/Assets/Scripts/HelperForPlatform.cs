/*
 * Passes a URL straight to Application.OpenURL so callers can open a web page.
 */
using UnityEngine;

public class HelperForPlatform {
	public static void OpenUrl(string url)
	{
		Application.OpenURL(url);
	}
}
