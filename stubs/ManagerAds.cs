// Stand-in for the ad service (ManagerAds): no ad is shown, no banner exists, and a rewarded video
// is reported as watched to the end.
using System;
using UnityEngine;

public class ManagerAds : MonoBehaviour
{
    public static ManagerAds Ins;

    private void Awake()
    {
        Ins = this;
    }

    public void ShowRewardedVideo(Action<bool> onFinished)
    {
        onFinished(true);
    }

    /// <summary>There is no banner to hide.</summary>
    public void HideBanner()
    {
    }
}
