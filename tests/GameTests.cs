/*
 * Checks the game's scripts through Program: each test loads a scene, drives it with the same
 * commands, clicks and frames that standard input would, and asserts on objects, PlayerPrefs and
 * the loaded level. Engine objects, input, the loaded level and the PlayerPrefs file are static
 * and shared, so parallel runs are switched off and the constructor, run before each test, empties
 * PlayerPrefs and its file.
 */
using System.Linq;
using GoogleMobileAds.Api;
using UnityEngine;
using UnityStandardAssets.Cameras;
using Xunit;
using static Program;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameTests
{
    public GameTests()
    {
        PlayerPrefs.DeleteAll();
    }

    /// <summary>
    /// A menu button click: the method is sent to LevelController with no argument, and one frame
    /// follows.
    /// </summary>
    static void Click(string method) => Run("LevelController", method);
    /// <summary>
    /// Reads the object's own active flag, so hidden objects can be checked too.
    /// </summary>
    static bool Shown(string name) => Named(name).activeSelf;
    static LevelController Menu() => Named("LevelController").GetComponent<LevelController>();

    [Fact]
    public void MenuOpensTheSavedLevelsFromOneToTwenty()
    {
        PlayerPrefs.SetInt("OpenLevels", 3);
        Load(2);
        // With 3 levels saved, the locks of levels 2 and 3 are expected hidden and level 4's
        // shown; with nothing saved the count becomes 1 and every lock shows, and a saved 25 is
        // cut to 20.
        Assert.Equal(new[] { false, false, true }, new[] { "Lock2", "Lock3", "Lock4" }.Select(Shown));
        PlayerPrefs.DeleteAll();
        Load(2);
        Assert.Equal(1, PlayerPrefs.GetInt("OpenLevels"));
        Assert.All(Menu().Locks, l => Assert.True(l.activeSelf));
        PlayerPrefs.SetInt("OpenLevels", 25);
        Load(2);
        Assert.Equal(20, PlayerPrefs.GetInt("OpenLevels"));
    }

    [Fact]
    public void PlayingALevelLoadsTheGameWithItsEntry()
    {
        Load(2);
        // The menu is taken before the load, since loading level 3 drops the menu's objects and
        // Named would no longer find them.
        var menu = Menu();
        // The number 2 is passed as an int, and levels[1] is the entry for level 2.
        Run("LevelController", "GamePlay", "2");
        Assert.True(menu.Loading.activeSelf);
        Assert.Same(menu.levels[1], LevelManager.Instance.currentLevel);
        Assert.Equal(2, LevelManager.Instance.currentLevel.LevelNumber);
        Assert.Equal(3, Application.loadedLevel);
    }

    [Fact]
    public void MenuShowsTheCoinsAndLeaves()
    {
        PlayerPrefs.SetInt("YourTotalScore", 1234);
        Load(2);
        Assert.Equal("1234", Menu().coins.text);
        // Escape is held for one frame and is expected to load level 1, for which Build makes no
        // objects, so the menu is loaded again before the next click.
        Run("key", "Escape");
        Assert.Equal(1, Application.loadedLevel);
        Load(2);
        Click("Vehicle");
        Assert.Equal(1, Application.loadedLevel);
    }

    [Fact]
    public void EnvironmentsAreChosenWhenOwned()
    {
        Load(2);
        PlayerPrefs.SetInt("vehicle", 5);
        Click("Residential");
        // Choosing an environment writes its number to "vehicle": Residential 0, SkyScrapers 2,
        // LakeSide 1, the last two only when their keys ("SkyScapers", "LakeSide") are 1.
        Assert.Equal(0, PlayerPrefs.GetInt("vehicle"));
        PlayerPrefs.SetInt("SkyScapers", 1);
        PlayerPrefs.SetInt("LakeSide", 1);
        Click("SkyScrapers");
        Assert.Equal(2, PlayerPrefs.GetInt("vehicle"));
        Click("LakeSide");
        Assert.Equal(1, PlayerPrefs.GetInt("vehicle"));
        PlayerPrefs.SetInt("LakeSide", 0);
        PlayerPrefs.SetInt("YourTotalScore", 1000);
        Click("LakeSide");
        // With LakeSide not owned and only 1000 coins, the not-enough panel and the 2500 price are
        // expected, and nothing is bought.
        Assert.True(Shown("DoNotEnoughCoinsUnLockBg") && Shown("cost2500"));
        Assert.Equal(0, PlayerPrefs.GetInt("LakeSide"));
    }

    [Fact]
    public void UnlockingAnEnvironmentTakesItsPrice()
    {
        PlayerPrefs.SetInt("YourTotalScore", 5000);
        Load(2);
        Click("ClickOnLakeSideLock");
        Assert.True(Shown("EnoughCoinsUnLockBg") && Shown("cost2500"));
        Click("UnLock");
        // 5000 coins less the 2500 price leave 2000, and LakeSide becomes owned and chosen.
        Assert.Equal(new[] { 2000, 1, 1, 2 }, new[] { "YourTotalScore", "LakeSide", "vehicle", "environment" }.Select(PlayerPrefs.GetInt));
        Assert.DoesNotContain(true, new[] { "LockLakeSide", "EnoughCoinsUnLockBg", "cost2500", "cost3500" }.Select(Shown));

        PlayerPrefs.SetInt("YourTotalScore", 2000);
        Click("ClickOnSkyScrapersLock");
        // 2000 coins fall short of the 2500 shown for SkyScrapers, so UnLock changes nothing and
        // the lock stays.
        Assert.True(Shown("DoNotEnoughCoinsUnLockBg") && Shown("cost2500"));
        Click("UnLock");
        Assert.Equal(2000, PlayerPrefs.GetInt("YourTotalScore"));
        Assert.Equal(0, PlayerPrefs.GetInt("SkyScapers"));
        Assert.True(Shown("LockSkyScrapers"));

        Click("GetCoins");
        Click("ClickOnSkyScrapersLock");
        // Cross is expected to close every panel and price tag, whichever one was opened.
        Click("Cross");
        Assert.DoesNotContain(true, new[] { "GetFreeCoinsBg", "EnoughCoinsUnLockBg", "DoNotEnoughCoinsUnLockBg", "cost2500", "cost3500" }.Select(Shown));
    }

    [Fact]
    public void ControlSettingsAreSavedAndThePanelCloses()
    {
        Load(2);
        foreach (var (method, setting) in new[] { ("Steering", 2), ("Accelerometer", 1), ("LeftRight", 0) })
        {
            // The value is reset to 9 each time, so each assert proves that the click itself wrote
            // 2, 1 or 0.
            PlayerPrefs.SetInt("setting", 9);
            Click("Setting");
            Assert.True(Shown("setting"));
            Click(method);
            Assert.Equal(setting, PlayerPrefs.GetInt("setting"));
            Assert.False(Shown("setting"));
        }
    }

    [Fact]
    public void FreeCoinsPanelOpensAndCloses()
    {
        Load(2);
        Click("GetCoins");
        Assert.True(Shown("GetFreeCoinsBg"));
        Click("GetFreeCoin");
        Assert.False(Shown("GetFreeCoinsBg"));
    }

    [Fact]
    public void BoatTurnsEasedAndThrustsAlongItsForward()
    {
        Load(3);
        var boat = Named("Boat").transform;
        var body = boat.GetComponent<Rigidbody>();
        Run("Boat", "rightdown");
        Frames(14);
        // The turn is eased: it is only partly done after 15 frames (one from Run, then 14) and
        // reaches the whole 108 degrees by 65.
        Assert.InRange(boat.eulerAngles.y, 1, 53);
        Frames(50);
        Assert.Equal(108, boat.eulerAngles.y, 0.01);

        Run("Boat", "forwarddown");
        Frames(59);
        var thrust = boat.forward * 100;
        // After 60 frames of thrust (one from Run, then 59), the velocity is expected to be 100
        // along the turned forward.
        Assert.Equal(thrust.x, body.velocity.x, 0.1);
        Assert.Equal(thrust.z, body.velocity.z, 0.1);
        Run("Boat", "forwardup");
        var velocity = body.velocity;
        Frames(10);
        // With the thrust released, the velocity stays as it was, since the engine applies no
        // drag.
        Assert.Equal(velocity, body.velocity);

        Run("Boat", "leftdown");
        Frames(64);
        // Turning left by the same amount brings the angle back to 0.
        Assert.Equal(0, boat.eulerAngles.y, 0.01);
    }

    [Fact]
    public void SoldierMovesByKeysAndTouchButtons()
    {
        Load(3);
        var soldier = Named("Soldier").transform;
        Run("key", "UpArrow", "1");
        // Up held for one second (60 frames) moves the soldier from z 0 to 10, that is, 10 units
        // per second.
        Assert.Equal(10, soldier.position.z, 0.01);

        Run("Soldier", "OnLeftPressed");
        Assert.Equal(0, soldier.eulerAngles.y);
        Run("Soldier", "OnUpPressed");
        // Left alone does not turn the soldier, while left with up held turns it to a negative
        // angle.
        Assert.True(soldier.eulerAngles.y < 0);
        Run("Soldier", "OnLeftUnPressed");
        float z = soldier.position.z;
        Frames(60);
        Assert.True(soldier.position.z > z);
        Run("Soldier", "OnUpUnPressed");
        z = soldier.position.z;
        Frames(1);
        // Movement goes on for at least one frame after up is released and has stopped 60 frames
        // later.
        Assert.True(soldier.position.z > z);
        Frames(60);
        z = soldier.position.z;
        Frames(5);
        Assert.Equal(z, soldier.position.z);
    }

    [Fact]
    public void ShipCameraRisesForASecondWhenShown()
    {
        Load(3);
        var camera = Named("ShipCam");
        float y = camera.transform.position.y;
        // Showing the camera wakes CameraMoveUpSide; the camera rises 12 units within 60 frames
        // and then stays there.
        camera.SetActive(true);
        Frames(60);
        Assert.Equal(y + 12, camera.transform.position.y, 0.01);
        Frames(30);
        Assert.Equal(y + 12, camera.transform.position.y, 0.01);
    }

    [Fact]
    public void StartPointHoldsTheCarAndPointsTheArrowForThreeSeconds()
    {
        Load(3);
        var car = Named("Car");
        // The soldier's collider is not the car's, so nothing is expected to change.
        Run("StartPoint", "OnTriggerEnter", "Soldier");
        Assert.False(Shown("Caracters") || car.GetComponent<Rigidbody>().isKinematic);

        Run("StartPoint", "OnTriggerEnter", "CarBody");
        Assert.True(car.GetComponent<Rigidbody>().isKinematic);
        Assert.False(car.GetComponent<RCCCarControllerV2>().enabled);
        Assert.True(Shown("Caracters") && Shown("Destination"));
        Assert.Same(Named("Destination").transform, Named("Arrow").GetComponent<AbstractTargetFollower>().Target);
        // The car is held for 3 s (180 frames): it is still held at 176 frames (1 + 175) and
        // released by 186.
        Frames(175);
        Assert.True(car.GetComponent<Rigidbody>().isKinematic);
        Frames(10);
        Assert.False(car.GetComponent<Rigidbody>().isKinematic);
        Assert.True(car.GetComponent<RCCCarControllerV2>().enabled);
        Assert.False(Shown("Caracters") || Shown("StartPoint"));
    }

    [Fact]
    public void SoldierBoardsTheShip()
    {
        Load(3);
        // Only the soldier boards; the car touching the trigger changes nothing.
        Run("ShipTrigger", "OnTriggerEnter", "CarBody");
        Assert.True(Shown("ShipTrigger") && Shown("Soldier"));
        Run("ShipTrigger", "OnTriggerEnter", "Soldier");
        var ship = Named("Ship");
        Assert.True(ship.GetComponent<ShipController>().enabled && ship.GetComponent<GameShip>().enabled);
        Assert.True(Shown("shipCan") && Shown("ShipCam"));
        Assert.False(Shown("Soldier") || Shown("ShipTrigger"));
    }

    [Fact]
    public void CarHidesThePassItTouches()
    {
        Load(3);
        // Destination is shown first so that the later check proves touching it does not hide it.
        Named("Destination").SetActive(true);
        Run("Car", "OnTriggerEnter", "Destination");
        Assert.True(Shown("Destination"));
        Run("Car", "OnTriggerEnter", "Pass");
        Assert.False(Shown("Pass"));
    }

    /// <summary>
    /// Counts FinishPurchase calls, so the test can check the purchase is finished exactly once.
    /// </summary>
    class PurchaseResult : IInAppPurchaseResult
    {
        public int Finished;

        public void FinishPurchase() => Finished++;
    }

    [Fact]
    public void TestPurchaseIsAcceptedAndFinishedOnce()
    {
        var handler = new GoogleMobileAdsDemoHandler();
        // Only the test SKU is expected to be valid.
        Assert.True(handler.IsValidPurchase("android.test.purchased"));
        Assert.False(handler.IsValidPurchase("coins.5000"));
        var result = new PurchaseResult();
        // The message is cleared first so the last assert proves the handler set it.
        GoogleMobileAdsDemoScript.OutputMessage = null;
        handler.OnInAppPurchaseFinished(result);
        Assert.Equal(1, result.Finished);
        Assert.NotNull(GoogleMobileAdsDemoScript.OutputMessage);
    }
}
