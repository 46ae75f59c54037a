using UnityEngine;

public static class GlobalFunction
{
    public static bool checkreadyvideoads()
    {
        return AdNetwork.IsRewardedVideoReady();
    }

    /// <summary>
    /// Plays a rewarded video; onFinish gets true only when it was watched to the end.
    /// </summary>
    public static void itemVideoRewardAds(System.Action onStart, System.Action<bool> onFinish)
    {
        AdNetwork.ShowRewardedVideo(onStart, onFinish);
    }

    public static void showAds(bool show)
    {
        AdNetwork.ShowBanner(show);
    }

    public static void rateButton()
    {
        Application.OpenURL("market://details?id=" + Application.identifier);
    }
}
