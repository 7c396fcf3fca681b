/*
 * Maps a host key to the base URLs for app and image requests, and holds shared network constants;
 * the keys in AppHosts are the same strings as the switch cases in CreateNetworkHost.
 */
using UnityEngine;

public static class NetworkDef
{
	public static string[] AppHosts = new string[]{
		"staging", "producion", "local"
	};
	public const string TOKENKEY = "light1-token";
    public const float APP_REQUEST_TIMEOUT_INTERVAL = 60f;
    public const float ASSET_REQUEST_TIMEOUT_INTERVAL = 120f;
    public const float FORCE_TIMEOUT_INTERVAL = 240f;
    public static NetworkHost CreateNetworkHost(string key)
	{
		NetworkHost networkHost = new NetworkHost();
		switch(key)
		{
		case "staging":
			networkHost.appHost = "http://staging.app-server.example/";
			networkHost.imageHost = "http://staging.app-server.example/";
			break;
		case "producion":
			networkHost.appHost = "https://app-server.example/";
			networkHost.imageHost = "https://app-server.example/";
			break;
		case "local":
			networkHost.appHost = "http://local.app-server.example/";
			networkHost.imageHost = "http://local.app-server.example/";
			break;
		// An unmatched key returns a NetworkHost whose appHost and imageHost this method never
		// assigns.
		default:
			break;
		}
		return networkHost;
	}
}
