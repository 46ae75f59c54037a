// Stand-in for the ad network SDK: a rewarded video that "plays" for one frame, and a banner flag.
using System;

public static class AdNetwork
{
    // Tests may set these to false.
    public static bool rewardedVideoReady = true;
    public static bool rewardedVideoWatched = true;

    public static bool bannerShown { get; private set; } = true;

    public static bool IsRewardedVideoReady() => rewardedVideoReady;

    /// <summary>
    /// Not ready: onClosed(false) at once. Otherwise onOpened now and onClosed(rewardedVideoWatched)
    /// on a later frame.
    /// </summary>
    public static void ShowRewardedVideo(Action onOpened, Action<bool> onClosed)
    {
        if (!rewardedVideoReady)
        {
            onClosed?.Invoke(false);
            return;
        }
        onOpened?.Invoke();
        LaterFrame.call("AdNetwork rewarded video", () => onClosed?.Invoke(rewardedVideoWatched));
    }

    public static void ShowBanner(bool show) => bannerShown = show;

}
