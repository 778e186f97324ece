// Stand-ins for the game's ad services, not the ad networks: there is no ad network here, so each
// call prints what it would show.
using System;

public class AdsManager
{
	public static AdsManager Instance = new AdsManager ();

	/// <summary>
	/// Whether a rewarded video can be had. Only a test's own call sets it false.
	/// </summary>
	public bool hasRewardedVideo = true;

	public void showBanner ()
	{
		Console.WriteLine ("AdsManager: shows the banner");
	}

	public void hideBanner ()
	{
		Console.WriteLine ("AdsManager: hides the banner");
	}

	public void LevelLoadingAd ()
	{
		Console.WriteLine ("AdsManager: shows the level-loading ad");
	}

	public void QuitAd ()
	{
		Console.WriteLine ("AdsManager: shows the quit ad");
	}

	/// <summary>
	/// Reports the video watched at once and hands out its reward.
	/// </summary>
	public void RewardedVideoAd (Action onReward)
	{
		Console.WriteLine ("AdsManager: shows a rewarded video");
		onReward ();
	}
}

public class admobdemo
{
	public static admobdemo Instance = new admobdemo ();

	public void showabsbanner ()
	{
		Console.WriteLine ("admobdemo: shows the banner");
	}

	public void removebanner ()
	{
		Console.WriteLine ("admobdemo: removes the banner");
	}
}
