// Stand-in for the SocialConnector sharing plugin (the platform's share sheet): the share is logged,
// nothing is posted anywhere.
using UnityEngine;

public static class SocialConnector
{
	public static void Share(string text, string url, string textureUrl)
	{
		Debug.Log("SocialConnector: Share(" + text + ", " + url + ", " + textureUrl + ")");
	}
}
