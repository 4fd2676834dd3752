/*
 * Drives the race through typed commands (tap, down, up, wait, lap, pick, slide) and checks the
 * car controller, the fuel gauge, the clock texts, the time scale and the saved player and map
 * records. Each test enters a race through StartRace, which marks the guide as done unless asked
 * otherwise, so only the guide test sees it. Tests that play twice call Restart in between, either
 * to prove what the first race saved or to begin the second race from a fresh start.
 */
using UnityEngine;
using Xunit;

/// <summary>
/// The race: controls, refuelling, pause, winning and losing, the first-race guide and the way
/// back to the garage.
/// </summary>
public class RaceTests : GameTest
{
    /// <summary>
    /// Read through GameMgr on every use, so after a restart or scene load it reaches the current
    /// car rather than a stale one.
    /// </summary>
    static RCC_CarControllerV3 Car { get { return GameMgr.Instance.gameControll.playerCarControll; } }

    /// <summary>
    /// The fill amount of the fuel image, so the checks below compare fractions of a full tank.
    /// </summary>
    static float Fuel { get { return GameInfoView.Instance.imgFuel.fillAmount; } }

    /// <summary>
    /// Minutes, seconds and milliseconds are joined in that order, so any change in any part makes
    /// two readings differ, and the restart check can match on the leading minutes and seconds.
    /// </summary>
    static string Clock() { return Text("txtMinute") + Text("txtSecond") + Text("txtMilliSecond"); }

    /// <summary>
    /// From the title menu or the garage, through the tier and track lists, into the race on that
    /// Amateur track, declining the free-nos offer.
    /// </summary>
    void StartRace(int track = 0, bool guide = false)
    {
        // Marking the guide as over before entering keeps the first-race guide out of every test
        // except the one that passes guide as true.
        if (!guide)
            PlayerPrefs.SetInt("GuideOver", 1);
        // The title menu's play button is tapped only when it is shown, so this works both from a
        // fresh start and from the garage.
        if (Shown("MenuView/btnPlay"))
            Do("tap MenuView/btnPlay");
        // Tracks are counted from zero but the map clones from one, so track 1 taps
        // "selectMap(Clone)#2" and expects scene Race1; the last tap declines the free-nos offer.
        string shown = Do("tap btnNext", "tap btnAmateur", "tap selectMap(Clone)#" + (track + 1), "tap btnPlay", "tap btnCancel");
        Assert.Contains("[scene] load Race" + track, shown);
    }

    [Fact]
    public void ControlsReachTheCarAndBackingUpBlinksTheWrongWaySign()
    {
        StartRace();
        Do("down btnSteerLeft");
        Assert.True(InputSystem.Instance.left);
        Do("up btnSteerLeft", "wait 5");
        Assert.False(InputSystem.Instance.left);
        // The speed after five seconds of driving is the reference for the braking check.
        float top = Car.speed;

        Do("down btnBrakeA1", "wait 1");
        // One second of braking slows the car without stopping it, so the speed lies between 1 and
        // one below the reference.
        Assert.InRange(Car.speed, 1, top - 1);
        bool sign = false;
        // The sign blinks, so it is sampled every 0.25 s for four seconds and one sighting is
        // enough.
        for (int i = 0; i < 16; i++)
        {
            Do("wait 0.25");
            sign |= Shown("imgNixing");
        }
        Assert.True(Car.speed < 0);
        Assert.True(sign);

        Do("up btnBrakeA1", "wait 3");
        Assert.True(Car.speed > 0);
        // Once the brake is released the car drives forward again, and eight samples over two
        // seconds must never show the sign.
        for (int i = 0; i < 8; i++)
        {
            Do("wait 0.25");
            Assert.False(Shown("imgNixing"));
        }
    }

    [Fact]
    public void RefuelSpendsANosOrOffersOneOnThePausePanel()
    {
        StartRace();
        Do("wait 10");
        Assert.True(Fuel < 0.9f);
        Do("tap btnFullA1");
        // Refuelling spends one nos and fills the tank; the lower bound allows for fuel burned
        // after the refill.
        Assert.Equal(2, Player.Nos);
        Assert.InRange(Fuel, 0.997f, 1f);

        // With no nos left, the same button opens the offer panel instead and stops time, leaving
        // the tank as it was.
        Player.Nos = 0;
        Do("wait 5", "tap btnFullA1");
        Assert.True(Fuel < 0.95f);
        Assert.True(Shown("imgNos"));
        Assert.Equal(0, Time.timeScale);
        Assert.Contains("reward ad", Do("tap btnNos0"));
        Assert.Equal(1, Player.Nos);
        Do("tap btnNosResume");
        Assert.Equal(1, Time.timeScale);
        Assert.False(Shown("imgNos"));
        Assert.True(Shown("btnPause"));
    }

    [Fact]
    public void PauseStopsTheClockAndThePauseMenuRestartsOrLeaves()
    {
        StartRace();
        Do("wait 2", "tap btnPause");
        Assert.True(Shown("imgPause"));
        Assert.False(Shown("btnPause"));
        Assert.Equal(0, Time.timeScale);
        // With the time scale at zero the clock text must not move during two seconds of waiting.
        string paused = Clock();
        Do("wait 2");
        Assert.Equal(paused, Clock());
        Do("tap btnResume", "wait 1");
        Assert.NotEqual(paused, Clock());
        Assert.False(Shown("imgPause"));

        Do("tap btnPause");
        Assert.Contains("[scene] load Race0", Do("tap btnRestart"));
        Assert.StartsWith("00:00:", Clock());
        Assert.Equal(1, Time.timeScale);

        Do("wait 1", "tap btnPause");
        // Leaving through the pause menu shows a full-screen ad and lands in the garage, not on
        // the title menu.
        string left = Do("tap btnMenu");
        Assert.Contains("[ads] full-screen ad", left);
        Assert.Contains("[scene] load Garage", left);
        Assert.True(Shown("CarsView/txtCarName"));
        Assert.False(Shown("MenuView/btnPlay"));
    }

    [Fact]
    public void TheFreeNosOfferGivesANosAndStartsTheRace()
    {
        // Set by hand because this test taps its own way in and accepts the offer with btnOk
        // instead of declining it.
        PlayerPrefs.SetInt("GuideOver", 1);
        string shown = Do("tap btnPlay", "tap btnNext", "tap btnAmateur", "tap btnPlay", "tap btnOk");

        Assert.Contains("[ads] reward ad", shown);
        Assert.Contains("[scene] load Race0", shown);
        Assert.Equal(4, Player.Nos);
        Do("wait 0.2");
        Assert.Equal("4", Text("txtNos"));
    }

    [Fact]
    public void CameraControlsAndSoundChangeInTheRace()
    {
        StartRace();
        Do("tap btnCamera");
        Assert.Equal(RCC_Camera.CameraMode.FPS, RCC_Camera.Instance.cameraMode);

        // Index 2 of the camera dropdown gives the wheel camera; control type 2 swaps the steering
        // buttons for btnBrakeW.
        Do("tap btnPause", "tap btnShowSet", "pick PauseView/dropCamera 2", "pick PauseView/dropControl 2", "tap PauseView/btnSound", "slide PauseView/soundSlider 0.2", "tap btnCloseSet");

        Assert.Equal(RCC_Camera.CameraMode.WHEEL, RCC_Camera.Instance.cameraMode);
        Assert.Equal(2, SetManager.Instance.ControlType);
        Assert.Equal(0.2f, SetManager.Instance.SoundVolume);
        Assert.True(Shown("imgPause"));
        Do("tap btnResume");
        Assert.True(SoundManager.Instance.musicAudioCSource.mute);
        Assert.Equal(0.2f, SoundManager.Instance.btnAudioSource.volume);
        Assert.False(Shown("btnSteerLeft"));
        Assert.True(Shown("btnBrakeW"));
    }

    [Fact]
    public void AWonRaceGivesCoinsAndKeepsTheBestTimeAndStars()
    {
        Map map = MapManager.Instance.mapList[0];
        int coins = Player.Coins;
        StartRace();
        // Two laps after two seconds finish the race, well inside the three-star time.
        Do("wait 2", "lap", "lap");

        Assert.StartsWith("00:02:", Text("txtTime"));
        Assert.All(OverView.Instance.stars, s => Assert.Equal(Color.white, s.color));
        Assert.Equal("800", Text("txtCoins"));
        Assert.Equal(coins + 800, Player.Coins);
        float best = map.BestTime;
        Assert.InRange(best, 2f, 2.5f);
        // The restart proves that the best time, the stars, the play count and the player's stars
        // were saved.
        Restart();
        Assert.Equal(best, map.BestTime);
        Assert.Equal(3, map.StarNum);
        Assert.Equal(1, Player.PlayNum);
        Assert.Equal(3, Player.Star);

        StartRace();
        // A 75 s race, refuelled once so the tank lasts, earns two stars but leaves the better
        // saved best time and star count unchanged.
        Do("wait 50", "tap btnFullA1", "wait 25", "lap", "lap");
        Assert.Equal(new[] { Color.white, Color.white, Color.gray }, System.Array.ConvertAll(OverView.Instance.stars, s => s.color));
        Assert.Equal(best, map.BestTime);
        Assert.Equal(3, map.StarNum);
        Assert.Equal(2, Player.PlayNum);
        Assert.Contains("[scene] load Garage", Do("tap btnNext"));
        Assert.True(Shown("CarsView/txtCarName"));
    }

    [Fact]
    public void StarsStepDownEveryTenSecondsUpToTheLimit()
    {
        // Stars(time, limit) gives 3 up to limit − 20, 2 up to limit − 10 and 1 up to the limit,
        // each bound inclusive: with a 90 s limit, 70 gives 3, 70.01 gives 2, 90 gives 1 and 90.01
        // gives 0.
        Assert.Equal(3, GameControll.Stars(70f, 90f));
        Assert.Equal(2, GameControll.Stars(70.01f, 90f));
        Assert.Equal(2, GameControll.Stars(80f, 90f));
        Assert.Equal(1, GameControll.Stars(90f, 90f));
        Assert.Equal(0, GameControll.Stars(90.01f, 90f));
    }

    [Fact]
    public void AnEmptyTankOrThePassedTimeLimitLosesTheRace()
    {
        int coins = Player.Coins;
        StartRace();
        // Without refuelling the race is still on at 59.5 s and lost by 60.5 s, showing the lost
        // panel rather than the results.
        Do("wait 59.5");
        Assert.True(Shown("btnPause"));
        Do("wait 1");
        Assert.True(Shown("imgUP"));
        Assert.False(Shown("imgOverSettle"));
        Assert.False(Shown("btnPause"));

        Restart();
        StartRace(1);
        // This race is refuelled, so the fuel check below shows that the loss between 95 s and
        // 100.5 s comes from the time limit.
        Do("wait 50", "tap btnFullA1", "wait 45");
        Assert.True(Shown("btnPause"));
        Do("wait 5.5");
        Assert.True(Fuel > 0);
        Assert.True(Shown("imgUP"));
        Assert.False(Shown("imgOverSettle"));
        // Lost races change no coins, stars or play count.
        Assert.Equal(coins, Player.Coins);
        Assert.Equal(0, Player.Star);
        Assert.Equal(0, Player.PlayNum);
    }

    [Fact]
    public void TheFirstRaceGuidesThroughEachControlOnce()
    {
        StartRace(guide: true);
        Assert.Equal("Tap BRAKE to slow down", Text("txtGuide"));
        // While the guide waits for the brake, the fuel button takes no touch.
        Assert.Contains("btnFullA1 takes no touch", Do("tap btnFullA1"));

        Do("down btnBrakeA1", "up btnBrakeA1", "tap btnSteerLeft", "wait 1");
        Assert.Equal("Hold LEFT and tap BRAKE to drift", Text("txtGuide"));
        Do("down btnSteerLeft", "down btnBrakeA1", "up btnBrakeA1", "up btnSteerLeft");
        Assert.Equal("Tap FUEL to refuel", Text("txtGuide"));
        // The first tap only moves the guide on; after the second the tank is full, the guide is
        // gone and it is saved as over.
        Do("wait 5", "tap btnFullA1", "tap btnFullA1");
        Assert.False(Shown("txtGuide"));
        Assert.Equal(3, Player.Nos);
        Assert.InRange(Fuel, 0.997f, 1f);
        Assert.Equal(1, PlayerPrefs.GetInt("GuideOver"));

        // A restarted race shows no guide and pauses normally.
        Do("lap", "lap", "tap btnRestart");
        Assert.False(Shown("txtGuide"));
        Do("tap btnPause");
        Assert.True(Shown("imgPause"));
        Assert.Equal(0, Time.timeScale);
    }

    [Fact]
    public void TheLostRacePanelOpensTheGarageOnUpgradesOrTheNextCar()
    {
        StartRace();
        Do("wait 61", "tap btnCloseUp");
        Assert.False(Shown("imgUP"));

        Restart();
        StartRace();
        Do("wait 61");
        Assert.Contains("[scene] load Garage", Do("tap btnGarageUpCar"));
        Assert.True(Shown("CarsView/imgUp"));

        // Back from the upgrade panel to the garage, from which StartRace can enter again.
        Do("tap CarsView/btnBack");
        StartRace();
        Do("wait 61", "tap btnGarageNextCar");
        // The next-car button selects the car with id 1, named "Car 2".
        Assert.Equal(1, CurrentCar.id);
        Assert.Equal("Car 2", Text("CarsView/txtCarName"));
    }
}
