/*
 * Logs a WebLink analytics event whose URL parameter is the given link.
 */
using System.Collections.Generic;

public class FlurryUtil
{
	public static void FlurryWebLink(string url)
	{
		Dictionary<string,string> param = new Dictionary<string,string>();
		param.Add("URL", url);
		FlurryAndroid.logEvent("WebLink", param);
	}
}
