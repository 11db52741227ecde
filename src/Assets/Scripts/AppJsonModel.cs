/// <summary>
/// Data holders for a response: an error code, a resource version, and app entries that each carry
/// an id, name, message and URL.
/// </summary>
public class AppJsonModel 
{

	public string ErrorCode
	{
		get;
		set;
	}

	public string resVersion
	{
		get;
		set;
	}

	public AppInfo[] Apps
	{
		get;
		set;
	}

}

public class AppInfo
{
	public string app_id
	{
		get;
		set;
	}
	
	public string app_name
	{
		get;
		set;
	}
	
	public string app_msg
	{
		get;
		set;
	}
	
	public string app_url
	{
		get;
		set;
	}
}
