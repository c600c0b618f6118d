// Stand-ins for the analytics (Flurry) and ad and offer-wall plug-ins: each prints what the game asked
// of it on stdout. None of them grants money or points.
using System;
using System.Collections.Generic;
using System.Linq;

public static class FlurryAndroid
{
	public static void setContinueSessionMillis(long millis) => Console.WriteLine("[Flurry] setContinueSessionMillis " + millis);
	public static void onStartSession(string apiKey, bool a, bool b, bool c) => Console.WriteLine("[Flurry] onStartSession");
	/// <summary>
	/// Here logEvent only prints the event name and its parameters; the Flurry SDK records the
	/// event for its analytics service.
	/// </summary>
	public static void logEvent(string name, Dictionary<string, string> param) => Console.WriteLine("[Flurry] logEvent " + name + " " + string.Join(", ", param.Select(p => p.Key + "=" + p.Value)));
	public static void onPageView() => Console.WriteLine("[Flurry] onPageView");
}

public static class TapjoyAndroid
{
	public static void init(string appId, string secretKey, bool debug) => Console.WriteLine("[Tapjoy] init");
	public static void showOffers() => Console.WriteLine("[Tapjoy] showOffers");
	public static void getTapPoints() => Console.WriteLine("[Tapjoy] getTapPoints 0");
}

public class AdViewer
{
	public AdViewer() => Console.WriteLine("[Ads] " + GetType().Name + " created");
	public void setupAds(bool isShow, int gravity, bool debug) => Console.WriteLine("[Ads] " + GetType().Name + (isShow ? " shows" : " hides") + " the banner");
	public void showOfferWall(bool debug) => Console.WriteLine("[Ads] " + GetType().Name + " opens the offer wall");
}

public class AdMobViewer : AdViewer { public AdMobViewer(int channel, int local, bool test) { } }

public class AdwoViewer : AdViewer { public AdwoViewer(int channel, int local, bool test) { } }

public class UmengViewer : AdViewer { public UmengViewer(int channel, int local, bool test) { } }

public class DianJinViewer : AdViewer { }

public class YijifenViewer : AdViewer { static YijifenViewer instance; public static YijifenViewer Instance => instance ??= new YijifenViewer(); }

public class TNKViewer : AdViewer { static TNKViewer instance; public static TNKViewer Instance => instance ??= new TNKViewer(); }
