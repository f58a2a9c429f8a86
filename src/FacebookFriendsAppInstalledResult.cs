using System.Collections.Generic;

/// <summary>
/// The friends list a Facebook graph request returns, decoded by Prime31.Json.
/// </summary>
public class FacebookFriendsAppInstalledResult
{
	public List<FacebookFriendAppInstalled> data = new List<FacebookFriendAppInstalled>();
}

public class FacebookFriendAppInstalled
{
	public string uid;
	public bool is_app_user;
}
