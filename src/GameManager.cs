using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Services;

/// <summary>
/// 游戏流程: the game state, scene loading, store and web addresses, leaderboards and purchases.
/// </summary>
public static class GameManager
{
    public static GameStateLc state;

    const string gamePackage = "com.example.racinggame";

    public static void GameStart()
    {
        state = GameStateLc.MENU;
    }

    /// <summary>
    /// Stops time, then runs the callback.
    /// </summary>
    public static void GamePause(Action callback)
    {
        state = GameStateLc.PAUSE;
        Time.timeScale = 0;
        callback();
    }

    /// <summary>
    /// Runs the callback, then loads the race scene of the current track.
    /// </summary>
    public static void LoadGame(Action callback)
    {
        state = GameStateLc.GAMEPLAY;
        callback();
        SceneManager.LoadScene("Race" + MapManager.Instance.currentMap.sceneId);
    }

    public static void ExitGame(Action callback)
    {
        state = GameStateLc.EXIT;
        callback();
    }

    public static void OpenPrivateURL()
    {
        Application.OpenURL("https://example.com/privacy");
    }

    public static void OpenDownload(string package)
    {
        Application.OpenURL("market://details?id=" + package);
    }

    public static void RateGame()
    {
        OpenDownload(gamePackage);
    }

    public static void ShareOther()
    {
        Application.OpenURL("market://share?id=" + gamePackage);
    }

    public static void submitScore(string board, int score)
    {
        Social.ReportScore(score, board, success => { });
    }

    public static void ShowLeaderboardsRequested()
    {
        Social.ShowLeaderboardUI();
    }

    public static void unlockAchievement(string id)
    {
        Social.ReportProgress(id, 100.0, success => { });
    }

    public static void ShowAchievementsRequested()
    {
        Social.ShowAchievementsUI();
    }

    /// <summary>
    /// Buys a product: "N.diamonds", "N.nos", "gift1" to "gift3" or "removeads". Only a paid
    /// purchase grants it.
    /// </summary>
    public static void OpenPay(string product)
    {
        Billing.Purchase(product, paid =>
        {
            if (!paid)
            {
                MessageWindow.Instance.ShowMessage("Purchase failed");
                return;
            }
            Grant(product);
            UpdateTopTexts();
            MessageWindow.Instance.ShowMessage("Purchase success");
        });
    }

    static void Grant(string product)
    {
        string[] parts = product.Split('.');
        if (parts.Length == 2 && parts[1] == "diamonds")
            PlayerManager.Instance.AddTickets(int.Parse(parts[0]));
        else if (parts.Length == 2 && parts[1] == "nos")
            PlayerManager.Instance.AddNos(int.Parse(parts[0]));
        else if (product == "removeads")
            PlayerPrefs.SetInt("RemoveAds", 1);
        // The gifts unlock the cars of ShopView's diamond gifts.
        else if (product == "gift1")
        {
            UnlockCars(4, 6);
            PlayerManager.Instance.Gift0 = true;
        }
        else if (product == "gift2")
        {
            UnlockCars(8, 10, 12);
            PlayerManager.Instance.Gift1 = true;
        }
        else if (product == "gift3")
        {
            UnlockCars(Enumerable.Range(0, CarManager.Instance.cars.Count).ToArray());
            PlayerManager.Instance.Gift0 = true;
            PlayerManager.Instance.Gift1 = true;
            PlayerManager.Instance.Gift2 = true;
        }
    }

    /// <summary>
    /// The last car unlocked becomes the current car.
    /// </summary>
    static void UnlockCars(params int[] ids)
    {
        foreach (int id in ids)
            CarManager.Instance.cars[id].Locked = false;
        CarManager.Instance.currentCar = CarManager.Instance.cars[ids[ids.Length - 1]];
    }

    /// <summary>
    /// Redraws the balances on the garage panels that are in the scene.
    /// </summary>
    public static void UpdateTopTexts()
    {
        if (PanelBase<CarsView>.Instance != null)
        {
            PanelBase<CarsView>.Instance.UpdateCoins();
            PanelBase<CarsView>.Instance.UpdateTickets();
            PanelBase<CarsView>.Instance.UpdateNos();
        }
        if (PanelBase<MapView>.Instance != null)
            PanelBase<MapView>.Instance.UpdateTopText();
        if (PanelBase<ShopView>.Instance != null)
            PanelBase<ShopView>.Instance.UpdateShopInfo();
    }
}
