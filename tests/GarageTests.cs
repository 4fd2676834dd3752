/*
 * Drives the garage through text commands run by Do (tap, wait, pick, slide and show), then checks
 * the player's money, car and tier locks, shown widgets and saved settings. Every test starts past
 * the title menu with the starting balance, which the sums below show to be 5000 coins and 10
 * diamonds. Restart is used to check what persists.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// The garage jobs through its panels: buying a car, upgrades, paint, the bonus wheel, the daily
/// sign-in, tier unlocks, the shop's trades and gifts, and the rules they rest on.
/// </summary>
public class GarageTests : GameTest
{
    public GarageTests()
    {
        Do("tap btnPlay");
    }

    [Fact]
    public void BuysACarWithCoinsOnlyWhenTheyCoverItsPrice()
    {
        // Car 1 costs 3000 coins: 2999 is refused with no change, and 3000 buys it and leaves 0.
        Do("tap btnNextCar", "wait 0.5");
        Player.Coins = 2999;
        Assert.Contains("txt: NOT Enough Coins", Do("tap btnBuyCar", "show"));
        Assert.True(CurrentCar.Locked);
        Assert.Equal(2999, Player.Coins);

        Player.Coins = 3000;
        Do("tap btnBuyCar");

        Assert.False(CurrentCar.Locked);
        Assert.Equal(0, Player.Coins);
        Assert.Equal("0", Text("CarsView/txtPlayerCoins"));
        Assert.True(Find("btnNext").GetComponent<Button>().interactable);
    }

    [Fact]
    public void BuysADiamondCarWithDiamonds()
    {
        for (int i = 0; i < 8; i++)
            Do("tap btnNextCar", "wait 0.4");
        // Eight taps reach car 8, priced at 60 diamonds; buying it leaves the 5000 coins
        // untouched.
        Assert.Equal(8, CurrentCar.id);
        Player.Tickets = 60;

        Do("tap btnBuyCar");

        Assert.False(CurrentCar.Locked);
        Assert.Equal(0, Player.Tickets);
        Assert.Equal(5000, Player.Coins);
    }

    [Fact]
    public void NextAndPreviousCarWrapAtTheEnds()
    {
        // Stepping back from car 0 wraps to 12, so there are 13 cars, and the shown name is id +
        // 1.
        Do("tap btnPreCar", "wait 0.5");
        Assert.Equal(12, CurrentCar.id);
        Assert.Equal("Car 13", Text("txtCarName"));

        Do("tap btnNextCar", "wait 0.5");
        Assert.Equal(0, CurrentCar.id);
    }

    [Fact]
    public void UpgradesPayTheNextLevelsPriceUpToTheTopLevel()
    {
        // The first speed upgrade costs upMaxSpeed[0][0]. Level 0 becomes 1, shown as Lv.2, and
        // max speed then reads 160.
        int price = (int)GameData.upMaxSpeed[0][0];
        Do("tap btnUp", "tap btnUpSpeed");

        Assert.Equal(1, CurrentCar.SpeedLevel);
        Assert.Equal(5000 - price, Player.Coins);
        Assert.Equal("Lv.2", Text("txtLevelSpeed"));
        Assert.Equal("160", Text("txtMaxSpeed"));

        // Level 4 is the top, so a further tap shows Highest Level and charges nothing.
        CurrentCar.SpeedLevel = 4;
        Assert.Contains("txt: Highest Level", Do("tap btnUpSpeed", "show"));
        Assert.Equal(5000 - price, Player.Coins);

        // Without the coins, the upgrade is not done and the diamond shop opens instead.
        Player.Coins = 0;
        Do("tap btnUpBrake");
        Assert.Equal(0, CurrentCar.BrakeLevel);
        Assert.True(Shown("ShopView/imgShopDiamond"));
    }

    [Fact]
    public void PaintIsKeptOnlyOncePaid()
    {
        // Going back drops the chosen paint. Applying it costs 500 coins (5000 to 4500), and
        // Restart shows that it is saved.
        Do("tap btnColor", "tap btnColors2", "tap CarsView/btnBack");
        Assert.Equal(Color.white, CurrentCar.color);

        Do("tap btnColor", "tap btnColors2", "tap btnApplyColor");

        Assert.Equal(Color.yellow, CurrentCar.color);
        Assert.Equal(4500, Player.Coins);
        Restart();
        Assert.Equal(Color.yellow, CurrentCar.color);
    }

    [Fact]
    public void TheBonusWheelCostsASpinAndPaysThePrizeUnderTheMarker()
    {
        // A spin costs 1000 coins and disables the back button while it runs; 14 seconds later it
        // has stopped.
        Do("tap btnBonus", "tap btnBonusStart", "wait 1");
        Assert.Equal(4000, Player.Coins);
        Assert.False(Find("CarsView/btnBack").GetComponent<Button>().interactable);

        Do("wait 14");

        Bonus bonus = Find("imgBonus").GetComponent<Bonus>();
        Assert.True(bonus.IsOK);
        // The prize slot is the imgBonus image nearest the check marker. coins and diamonds give
        // each slot's payout: slot 3 pays 5000 coins and slot 5 pays two diamonds.
        int prize = 0;
        for (int i = 0; i < bonus.imgBonus.Length; i++)
            if (Vector3.Distance(bonus.check.transform.position, bonus.imgBonus[i].transform.position) <
                Vector3.Distance(bonus.check.transform.position, bonus.imgBonus[prize].transform.position))
                prize = i;
        int[] coins = { 500, 100, 0, 5000, 1000, 0, 500 };
        int[] diamonds = { 0, 0, 1, 0, 0, 2, 0 };
        Assert.Equal(4000 + coins[prize], Player.Coins);
        Assert.Equal(10 + diamonds[prize], Player.Tickets);
        Assert.Equal(Player.Coins.ToString(), Text("CarsView/txtPlayerCoins"));
    }

    [Fact]
    public void TheBonusWheelDoesNotSpinWithoutTheCoins()
    {
        // 999 is one short of the 1000 spin price, so the wheel stays idle and nothing is charged.
        Player.Coins = 999;
        Assert.Contains("txt: NOT Enough Coins", Do("tap btnBonus", "tap btnBonusStart", "show"));
        Assert.True(Find("imgBonus").GetComponent<Bonus>().IsOK);
        Assert.Equal(999, Player.Coins);
    }

    [Fact]
    public void TheDailySignInPaysOneDayAndOffersTheNextADayLater()
    {
        Do("tap btnShowSign");
        // Day one pays one diamond (10 to 11), and day two stays closed on the same day.
        Assert.False(Shown("btnSigns1"));

        Do("tap btnSigns0");

        Assert.Equal(11, Player.Tickets);
        Assert.Equal("11", Text("CarsView/txtPlayerTickets"));
        Do("tap btnShowSign", "wait 1.5");
        Assert.True(Shown("Geteds0"));
        Assert.False(Shown("btnSigns1"));

        // Moving the saved sign-in date back a day and restarting opens day two. It pays two
        // diamonds and 2000 coins (11 to 13 and 5000 to 7000).
        PlayerPrefs.SetInt("Day_STR", System.DateTime.Now.AddDays(-1).Day);
        PlayerPrefs.SetInt("Month_STR", System.DateTime.Now.AddDays(-1).Month);
        PlayerPrefs.SetInt("Year_STR", System.DateTime.Now.AddDays(-1).Year);
        Restart();
        Do("tap btnPlay", "tap btnShowSign", "wait 1.5", "tap btnSigns1");
        Assert.Equal(13, Player.Tickets);
        Assert.Equal(7000, Player.Coins);
    }

    [Fact]
    public void ATierIsBoughtWithDiamondsOrOpensWithStars()
    {
        Do("tap btnNext", "wait 0.5");
        // Urban costs 30 diamonds: 29 is refused, and 30 unlocks it, spends them all and selects
        // map 3.
        Player.Tickets = 29;
        Assert.Contains("txt: NOT Enough Diamond", Do("tap btnUnLockedUrban", "show"));
        Assert.True(Player.UrbanLocked);

        Player.Tickets = 30;
        Do("tap btnUnLockedUrban");

        Assert.False(Player.UrbanLocked);
        Assert.Equal(0, Player.Tickets);
        Assert.Equal(3, MapManager.Instance.currentMap.Id);
        Assert.True(Shown("selectMap(Clone)#3"));

        Assert.True(Player.ClubLocked);
        // Club opens on stars alone. 3+3+3+2 = 11 keeps it locked, and one more star, making 12,
        // opens it.
        MapManager.Instance.mapList[0].StarNum = 3;
        MapManager.Instance.mapList[1].StarNum = 3;
        MapManager.Instance.mapList[2].StarNum = 3;
        MapManager.Instance.mapList[3].StarNum = 2;
        Assert.Equal(11, Player.Star);
        Assert.True(Player.ClubLocked);
        MapManager.Instance.mapList[3].StarNum = 3;
        Assert.False(Player.ClubLocked);
        Assert.Equal(3, MapManager.Instance.UrbanStar);
    }

    [Fact]
    public void ALockedOrUnfitTrackCannotBePlayed()
    {
        // A card of a locked tier is disabled and play is off. On an unlocked tier, a track
        // limited to class B still cannot be played with car 0.
        Do("tap btnNext", "tap btnUrban", "wait 0.5");
        Assert.False(Find("selectMap(Clone)#1").GetComponent<Button>().enabled);
        Assert.False(Find("MapView/btnPlay").GetComponent<Button>().interactable);

        Do("tap MapView/btnBack", "tap btnAmateur", "tap selectMap(Clone)#3");
        Assert.Equal(2, MapManager.Instance.currentMap.Id);
        Assert.True(Find("MapView/btnPlay").GetComponent<Button>().interactable);

        Player.Tickets = 30;
        Do("tap MapView/btnBack", "tap btnUnLockedUrban", "tap selectMap(Clone)#2");
        Assert.Equal(CarLevel.B, MapManager.Instance.currentMap.limitCar);
        Assert.False(Find("MapView/btnPlay").GetComponent<Button>().interactable);
    }

    [Fact]
    public void TheShopTradesDiamondsForCoinsAndSellsNothingUnpaid()
    {
        // Item 0 trades 5 diamonds for 2000 coins (10 to 5, 5000 to 7000). Item 4 needs more than
        // 9 diamonds.
        Do("tap btnNext", "tap MapView/btnOpenShop", "tap btnShopItem0");
        Assert.Equal(5, Player.Tickets);
        Assert.Equal(7000, Player.Coins);
        Assert.Equal("7000", Text("ShopView/txtPlayerCoins"));

        Player.Tickets = 9;
        Assert.Contains("txt: NOT Enough Tickets", Do("tap btnShopItem4", "show"));
        Assert.Equal(7000, Player.Coins);

        // Item 1 is a paid purchase: it logs "not paid" until billing answers paid, then adds 100
        // diamonds (9 to 109).
        Assert.Contains("not paid", Do("tap btnShopItem1"));
        Assert.Equal(9, Player.Tickets);
        Services.Billing.AnswerPaidForTests(true);
        Do("tap btnShopItem1");
        Assert.Equal(109, Player.Tickets);
    }

    [Fact]
    public void TheSpecialOfferOpensAloneAfterTheNitroShop()
    {
        Do("tap btnNext", "tap MapView/btnGetNos");
        Assert.True(Shown("ShopView/imgNos"));
        Do("tap ShopView/btnBack");
        // Opening the special offer directly shows imgSpecial with the nitro panel hidden.
        PanelBase<ShopView>.Instance.ShowShopimgSpecialPanel();
        Assert.True(Shown("imgSpecial"));
        Assert.False(Shown("ShopView/imgNos"));
    }

    [Fact]
    public void AGiftUnlocksItsCarsForDiamonds()
    {
        Do("tap btnNext", "tap MapView/btnOpenShop", "tap btnShowGift");
        // Gift 0 costs 99 diamonds. With 98, it unlocks nothing and opens the diamond shop; once
        // paid, it unlocks cars 4 and 6, selects car 6 and disables its button.
        Player.Tickets = 98;
        Do("tap btnGift0");
        Assert.True(CarManager.Instance.cars[4].Locked);
        Assert.False(Player.Gift0);
        Assert.True(Shown("imgShopDiamond"));

        Player.Tickets = 99;
        Do("tap btnShowGift", "tap btnGift0");

        Assert.False(CarManager.Instance.cars[4].Locked);
        Assert.False(CarManager.Instance.cars[6].Locked);
        Assert.Equal(6, CurrentCar.id);
        Assert.True(Player.Gift0);
        Assert.Equal(0, Player.Tickets);
        Assert.False(Find("btnGift0").GetComponent<Button>().interactable);
    }

    [Fact]
    public void ARewardAdGivesCoins()
    {
        // A reward ad adds 500 coins.
        Assert.Contains("[ads] reward ad", Do("tap CarsView/btnGetFree"));
        Assert.Equal(5500, Player.Coins);
        Assert.Equal("5500", Text("CarsView/txtPlayerCoins"));
    }

    [Fact]
    public void SettingsAreSavedWhenTheirPanelCloses()
    {
        // The music volume reaches the audio source at once, but SetManager keeps 1 until Close
        // saves. After Restart, the mute, camera option 2 and the 0.25 volume are all back.
        Do("tap CarsView/btnSet", "tap SetView/btnSound", "pick SetView/dropCamera 2", "slide SetView/musicSlider 0.25");
        Assert.Equal("Off", Text("txtSound"));
        Assert.Equal(0.25f, SoundManager.Instance.musicAudioCSource.volume);
        Assert.Equal(1f, SetManager.Instance.MusicVolume);

        Do("tap SetView/btnClose");

        Restart();
        Assert.True(SetManager.Instance.SoundMute);
        Assert.Equal(2, SetManager.Instance.CameraType);
        Assert.Equal(0.25f, SetManager.Instance.MusicVolume);
        Assert.True(SoundManager.Instance.musicAudioCSource.mute);
    }
}
