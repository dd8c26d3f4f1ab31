// Stand-in for the rewarded-video ad plugin, an ad service that is not rebuilt: no ad network is asked.
// A video is ready and watched to the end unless the host or a test sets otherwise.
using System;

public class Advertisements
{
	public static Advertisements Instance { get; } = new Advertisements();

	public bool video_ready = true;
	public bool watched_to_end = true;

	public bool IsRewardVideoAvailable() => video_ready;

	/// <summary>Calls back at once with whether the video was watched to the end, and the advertiser.</summary>
	public void ShowRewardedVideo(Action<bool, string> CompleteMethod) => CompleteMethod(watched_to_end, "stand-in");
}
