/*
 * Checks the first screen, how command names resolve to scene objects, and that a purchase and a
 * sign-in claim survive a Restart.
 */
using Xunit;

/// <summary>
/// The start: the garage scene as the game shows it, typed commands, and what a second start
/// finds.
/// </summary>
public class StartTests : GameTest
{
    [Fact]
    public void OpensOnTheTitleMenuAndTapsReachTheGarage()
    {
        Assert.Contains("txtTapToPlay: Tap to play", Do("show"));
        Assert.False(Shown("btnNextCar"));

        string shown = Do("tap MenuView/btnPlay", "show");

        Assert.Contains("txtCarName: Car 1", shown);
        Assert.Contains("txtPlayerCoins: 5000", shown);
    }

    [Fact]
    public void NamesPickTheActiveObjectAndSayWhenTheyAreAmbiguous()
    {
        Do("tap btnPlay", "tap btnNext", "tap btnAmateur");

        // A bare name that matches three active clones is refused; "#2" picks the second, which is
        // the map with Id 1.
        Assert.Contains("names 3 active objects", Do("tap selectMap(Clone)"));
        Do("tap selectMap(Clone)#2");
        Assert.Equal(1, MapManager.Instance.currentMap.Id);
        Assert.Contains("no active object btnBuyCar", Do("tap btnBuyCar"));
    }

    [Fact]
    public void ASecondStartSeesWhatTheFirstSaved()
    {
        // Buys the second car and claims the first sign-in reward, both of which must be saved.
        Do("tap btnPlay", "tap btnNextCar", "wait 0.5", "tap btnBuyCar", "tap btnShowSign", "tap btnSigns0");

        Restart();

        Assert.False(CarManager.Instance.cars[1].Locked);
        Assert.Equal(1, CurrentCar.id);
        Do("tap btnPlay", "tap btnShowSign");
        // The coin and ticket totals reflect the purchase and the claimed reward, and the claimed
        // day stays marked while the next one is not yet offered.
        Assert.Equal("2000", Text("CarsView/txtPlayerCoins"));
        Assert.Equal("11", Text("CarsView/txtPlayerTickets"));
        Assert.True(Shown("Geteds0"));
        Assert.False(Shown("btnSigns1"));
    }
}
