/*
 * Walks through the game's jobs, one test each, from the scene that Game builds. Each test drives
 * the game with Do commands such as click, press, tilt, hit, answer and wait, then reads panels,
 * labels, GameManager, PlayerStats, cameras or the console lines the game prints. Waits add up
 * within a test, so each assertion rests on the total time since play. Float checks with a third
 * argument round both sides to that many decimals.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// One test a job of shared/design.md, through the scene and the host's commands.
public class JobTests : Game
{
    [Fact]
    public void MenuAtStart()
    {
        Assert.Equal(new[] { "Menu" }, ShownPanels());
        Assert.True(Selected(0));
        Assert.False(Shown("Button - Unlock"));
        // With the store set to pay, buying unlimited protections stores -1, which the rule tests
        // show is displayed as unlimited.
        IOSStore.paying = true;
        Do("click BuyUnlimitedCrashProtections", "answer yes");
        Assert.Equal(-1, GameManager.instance.CrashProtections);
    }

    [Fact]
    public void VehicleChoice()
    {
        Do("click NextCar");
        Assert.True(Shown("Bike 1") && Shown("select 1") && !Shown("Bike 0") && !Shown("select 0"));
        Assert.True(Selected(1) && !Selected(0));
        Assert.True(Shown("Button - Unlock") && Find("Bike 1").transform.FindChild("Label").gameObject.activeSelf);
        Do("click PreviousCar");
        Assert.True(Shown("Bike 0") && Selected(0) && !Shown("Button - Unlock"));
    }

    [Fact]
    public void RaceStart()
    {
        Do("wait 1", "play");
        Assert.Equal(new[] { "Game" }, ShownPanels());
        // Right after play the GUI camera's orthographic size is 0.02, and 1.1 seconds later it
        // has reached 1.
        Assert.Equal(0.02f, GUIController.instance.guiCamera.orthographicSize, 3);
        Assert.Equal(0, PlayerStats.instance.totalTime);
        Assert.Equal(45, PlayerStats.instance.checkPointTime);
        Do("wait 1.1");
        Assert.Equal(1, GUIController.instance.guiCamera.orthographicSize);
        // Vector3.ToString rounds to two decimals, so these checks compare positions only to 0.01.
        Assert.Equal("(0.00, 0.00, 0.00)", GameManager.instance.bike.transform.position.ToString());
        Assert.Equal("(0.00, 2.50, -3.50)", Camera.main.transform.position.ToString());
    }

    [Fact]
    public void Driving()
    {
        Do("play", "press accelerate", "wait 1");
        BikeBehaviour bike = GameManager.instance.bikeBehaviour;
        // One second of throttle gives speed 10, and the Speed label reads 16, which is 10 times
        // 1.6.
        Assert.Equal(10, bike.speed, 3);
        Assert.Equal(5, PlayerStats.instance.score);
        Assert.Equal("16", Text("Speed"));
        Assert.Equal("16", Text("Score"));
        // The rpm needle is compared by where it sends the up vector: a roll of -54 degrees, then
        // a yaw of 180.
        Assert.Equal((Quaternion.Euler(0, 180, -54) * Vector3.up).ToString(), (Find("Rpm Pivot").transform.rotation * Vector3.up).ToString());
        Do("tilt 0.2 0 -1", "wait 1");
        // A tilt of 0.2 steers toward +x, so x passes 1 within the next second.
        Assert.True(bike.transform.position.x > 1);
        Do("release accelerate", "press brake", "wait 2");
        // Two seconds of brake must leave the speed at -10, so braking carries the bike past zero
        // into reverse.
        Assert.Equal(-10, bike.speed, 3);
    }

    [Fact]
    public void Checkpoints()
    {
        Do("play", "hit CP1");
        // Starting from 45, checkpoint CP1 adds 10, and the label shows +10.
        Assert.Equal(55, PlayerStats.instance.checkPointTime, 3);
        Assert.Equal("+10", Text("Plus Time"));
        // Taken out of order, CP3 and then CP1 again leave the time at 55.
        Do("hit CP3", "hit CP1");
        Assert.Equal(55, PlayerStats.instance.checkPointTime, 3);
        // The run CP2, CP3, CP1 raises the time from 55 to 100, a gain of 45, while the label
        // still reads +10.
        Do("hit CP2", "hit CP3", "hit CP1");
        Assert.Equal(100, PlayerStats.instance.checkPointTime, 3);
        Assert.Equal("+10", Text("Plus Time"));
    }

    [Fact]
    public void TimeOut()
    {
        Do("play", "wait 43.5");
        // With 45 seconds on the clock, 43.5 seconds of waiting leave it showing 0:01. The bike
        // still exists at 44.1 and is gone at 45.1, when the game-over ad is printed.
        Assert.Equal("0:01", Text("Checkpoint Time"));
        Do("wait 0.6");
        Assert.NotNull(GameManager.instance.bike);
        Do("wait 1");
        Assert.Null(GameManager.instance.bike);
        Assert.Contains("Ad: GameOver", output.ToString());
    }

    [Fact]
    public void Bomb()
    {
        // A wall collision sent to the bomb before the race must not set it off, or the single
        // sound line asserted below would be two.
        Find("Bomb").SendMessage("OnCollisionEnter", new Collision(Find("Wall")));
        Do("play", "hit Bomb", "hit Bomb");
        // Two hits in a row count once: the time is 45.5, there is one explosion clone at (0, 3,
        // 50), and the bomb parts are hidden.
        Assert.Equal(45.5f, PlayerStats.instance.checkPointTime, 3);
        Assert.Single(output.ToString().Split('\n').Where(line => line.StartsWith("Sound: Bomb plays")));
        Assert.Equal("(0.00, 3.00, 50.00)", Engine.objects.Single(o => o.name == "Explosion(Clone)").transform.position.ToString());
        Assert.False(Shown("Bomb Part 1") || Shown("Bomb Part 2"));
        Do("wait 10.1");
        Assert.True(Shown("Bomb Part 1") && Shown("Bomb Part 2"));
        Do("hit Bomb");
        Assert.Equal(35.9f, PlayerStats.instance.checkPointTime, 3);
    }

    [Fact]
    public void Crash()
    {
        // The first crash spends the one protection the game starts with, and the bike comes back
        // 1.02 seconds later at z -3.
        Do("play", "hit Wall");
        Assert.True(GameManager.instance.bikeBehaviour.dead);
        Assert.True(GameManager.instance.bikeBehaviour.animator.GetBool("dead"));
        Do("wait 1.02");
        Assert.False(GameManager.instance.bikeBehaviour.dead);
        Assert.Equal("(0.00, 0.00, -3.00)", GameManager.instance.bike.transform.position.ToString());
        Assert.Equal(0, GameManager.instance.CrashProtections);
        // With no protections left, a second crash shows the offer. The bike is removed between
        // 7.9 and 8.1 seconds later, and the offer is hidden.
        Do("hit Wall");
        Assert.True(Shown("BuyCrashProtections"));
        Do("wait 7.9");
        Assert.NotNull(GameManager.instance.bike);
        Do("wait 0.2");
        Assert.Null(GameManager.instance.bike);
        Assert.False(Shown("BuyCrashProtections"));
    }

    [Fact]
    public void GameOverSummary()
    {
        GameManager.instance.CrashProtections = 0;
        Do("play", "press accelerate", "wait 2.1", "release accelerate", "hit Wall", "click HideBuyCrashProtections");
        Assert.Contains("Ad: GameOver", output.ToString());
        // The ad is printed at once, but for the next second neither the Game panel nor the
        // Summary panel is shown.
        Assert.False(Shown("Game") || Shown("Summary"));
        Do("wait 1");
        Assert.Equal(new[] { "Summary" }, ShownPanels());
        Assert.Equal("0.02", Text("Summary Km"));
        // Speed 10 after one second and 20 after two give 21 at 2.1 seconds; 21 times 1.6 is 33.6,
        // shown as 34.
        Assert.Equal("34", Text("Summary Top Speed"));
        Assert.Equal("0:03", Text("Summary Time"));
        Assert.Equal("46", Text("Summary Score"));
    }

    [Fact]
    public void PauseResumeRestartMainMenu()
    {
        Do("play", "press accelerate", "wait 1", "click Pause");
        Assert.Equal(new[] { "Pause" }, ShownPanels());
        // The position is taken while paused, and two more seconds must not move the bike.
        Vector3 stopped = GameManager.instance.bike.transform.position;
        Do("wait 2");
        Assert.Equal(stopped.ToString(), GameManager.instance.bike.transform.position.ToString());
        Do("click Resume", "wait 1");
        Assert.Equal(new[] { "Game" }, ShownPanels());
        // Speed carries over the pause: one second of throttle before it and one after give 20.
        Assert.Equal(20, GameManager.instance.bikeBehaviour.speed, 3);
        Do("click Restart");
        Assert.Equal(0, GameManager.instance.bikeBehaviour.speed);
        Assert.Equal(0, GameManager.instance.bike.transform.position.z);
        Do("click Pause", "click MainMenu");
        Assert.Equal(new[] { "Menu" }, ShownPanels());
        Assert.Null(GameManager.instance.bike);
    }

    [Fact]
    public void CameraModes()
    {
        Do("play", "press accelerate", "wait 1");
        // At speed 10 the chase camera's field of view is 68, while the front camera uses 60.
        Assert.Equal(68, Camera.main.fieldOfView, 3);
        Do("camera front", "wait 0.02");
        Assert.Equal(Find("FrontCamera").transform.position.ToString(), Camera.main.transform.position.ToString());
        Assert.Equal(60, Camera.main.fieldOfView);
        Do("release accelerate", "camera cinematic", "wait 0.02");
        Transform bike = GameManager.instance.bike.transform;
        // Cinematic mode puts the camera 10 above the bike and 5 behind it along its forward.
        Assert.Equal((bike.position + Vector3.up * 10 - bike.forward * 5).ToString(), Camera.main.transform.position.ToString());
    }

    [Fact]
    public void Minimap()
    {
        // Only the sum of y and z is checked for the three checkpoint markers, in the order of
        // Engine.objects.
        Assert.Equal(new[] { 140f, 240f, 340f }, Engine.objects.Where(o => o.name == "Checkpoint Marker(Clone)").Select(o => o.transform.position.y + o.transform.position.z));
        Do("play", "tilt 0.2 0 -1", "press accelerate", "wait 1");
        Transform bike = GameManager.instance.bike.transform;
        Minimap minimap = (Minimap)Object.FindObjectOfType(typeof(Minimap));
        // The token follows the bike at height 90 and the minimap camera at 190, and the camera's
        // up turns with the bike's forward.
        Assert.Equal(new Vector3(bike.position.x, 90, bike.position.z).ToString(), minimap.playerToken.position.ToString());
        Assert.Equal(new Vector3(bike.position.x, 190, bike.position.z).ToString(), minimap.minimapCamera.transform.position.ToString());
        Assert.Equal(bike.forward.ToString(), (minimap.minimapCamera.transform.rotation * Vector3.up).ToString());
    }

    [Fact]
    public void BuyMenu()
    {
        Do("click DisplayBuyMenu");
        Assert.True(Shown("BuyMenu"));
        Do("click HideBuyMenu");
        Assert.False(Shown("BuyMenu"));
    }

    [Fact]
    public void Purchases()
    {
        // Without payment, the unlock shows its popup and a not-paid line, closes the buy menu,
        // and leaves vehicle 1 locked.
        Do("click DisplayBuyMenu", "click BuyUnlockAllCars", "answer yes");
        Assert.Contains("Popup: Unlock all cars", output.ToString());
        Assert.Contains("unlockcar not paid", output.ToString());
        Assert.False(Shown("BuyMenu") || GameManager.instance.unlockedCars[1]);
        IOSStore.paying = true;
        Do("click Buy3CrashProtections", "answer no");
        // Answering no buys nothing, so the starting 1 stays; answering yes adds 3, giving 4.
        Assert.Equal(1, GameManager.instance.CrashProtections);
        Do("click Buy3CrashProtections", "answer yes");
        Assert.Equal(4, GameManager.instance.CrashProtections);
    }

    [Fact]
    public void RestoreAndAds()
    {
        Do("click RestorePurchases", "click FreeGames", "click ShowRewardAds");
        // After IOSStore.Clear nothing has been paid, so 0 purchases are restored.
        Assert.Contains("Store: restoring 0 purchases", output.ToString());
        Assert.Contains("Ad: FreeGames", output.ToString());
        Assert.Contains("Ad: Reward", output.ToString());
    }

    [Fact]
    public void Gizmo()
    {
        Do("gizmos");
        // The whole trimmed output must be this one line, so nothing else may be printed from
        // start-up to the gizmo draw.
        Assert.Equal("Gizmo ray from (0.00, 0.00, 0.00) along (0.00, 0.00, 3.00)", output.ToString().Trim());
    }
}
