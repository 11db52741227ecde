/*
 * Coroutine helper that fetches a URL, or posts a form, and on success passes the response text to
 * a callback.
 */
using UnityEngine;
using System.Collections;

public class WWWHelper {
	public static bool isOK = true;//上传是否成功

	//请求 url, 有 form 时是上传; 成功后把回答交给 done
	public static IEnumerator Request(string url, WWWForm form, System.Action<string> done)
	{
		if(form != null)
		{
			// Only uploads change isOK; a failed GET leaves it as it was and never calls done.
			isOK = true;
		}
		WWW www = form == null ? new WWW(url) : new WWW(url, form);
		yield return www;
		if(www.error != null)
		{
			Debug.Log(url + ": " + www.error);
			if(form != null)
			{
				isOK = false;
			}
		}
		else
		{
			done(www.text);
		}
	}
}
