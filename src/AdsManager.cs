using System;
using UnityEngine;
using Services;

/// <summary>
/// 广告: the reward ad grants what GameMgr.gt names once it is watched; the full-screen ad runs
/// its callback when it closes.
/// </summary>
public static class AdsManager
{
    public const int rewardCoins = 500;
    public const int rewardNos = 1;

    public static void ShowRewardAds()
    {
        Ads.ShowRewarded(() =>
        {
            switch (GameMgr.gt)
            {
                case AdGetType.Coins:
                    PlayerManager.Instance.AddCoins(rewardCoins);
                    MessageWindow.Instance.ShowMessage("Get " + rewardCoins + " coins");
                    break;
                case AdGetType.Nos:
                    PlayerManager.Instance.AddNos(rewardNos);
                    MessageWindow.Instance.ShowMessage("Get " + rewardNos + " nos");
                    break;
                case AdGetType.NosAndLoad:
                    PlayerManager.Instance.AddNos(rewardNos);
                    PanelBase<MapView>.Instance.LoadGameByVideo();
                    GameManager.LoadGame(() => { });
                    break;
            }
            GameManager.UpdateTopTexts();
        });
    }

    /// <summary>
    /// No ad is shown once "removeads" is bought; the callback runs either way.
    /// </summary>
    public static void ShowFullAds(Action callback)
    {
        if (PlayerPrefs.GetInt("RemoveAds", 0) == 1)
            callback();
        else
            Ads.ShowInterstitial(callback);
    }
}
