/*
 * Checks the rules under the jobs, each test on a fresh Game. Most tests set GameManager,
 * PlayerStats, Input, Time or store state directly instead of reaching it through play, then run
 * commands and assert protections, steering, vehicle selection and store results.
 */
using UnityEngine;
using Xunit;

// The rules that the jobs rest on: their branches and error paths.
public class RuleTests : Game
{
    [Fact]
    public void GameOverEndsTheRaceWhenTimeIsOutWhateverTheProtections()
    {
        Do("play", "wait 1");
        // With the clock set to 0, the crash ends the race at once, and the one protection is not
        // spent.
        PlayerStats.instance.checkPointTime = 0;
        Do("hit Wall");
        Assert.Null(GameManager.instance.bike);
        Assert.Equal(1, GameManager.instance.CrashProtections);
    }

    [Fact]
    public void UnlimitedProtectionsRespawnWithoutSpending()
    {
        // With the count at -1 (unlimited), both crashes respawn the bike and the count stays -1.
        GameManager.instance.CrashProtections = -1;
        Do("play", "hit Wall", "wait 1.02", "hit Wall", "wait 1.02");
        Assert.False(GameManager.instance.bikeBehaviour.dead);
        Assert.Equal(-1, GameManager.instance.CrashProtections);
        Assert.Equal("unlimited", Text("Crash Protections"));
    }

    [Fact]
    public void SteeringHasADeadZoneASignedSquareAndAClamp()
    {
        // Each tilt is read after one 0.02 step. Inside the dead zone, 0.04 gives 0; 0.1 gives
        // 0.2; 0.3 is clamped to 1; the sign follows the tilt.
        float[] tilts = { 0.04f, -0.04f, 0.1f, -0.1f, 0.3f, -0.3f };
        float[] steerings = { 0, 0, 0.2f, -0.2f, 1, -1 };
        for (int i = 0; i < tilts.Length; i++)
        {
            Input.acceleration = new Vector3(tilts[i], 0.5f, -1);
            Do("wait 0.02");
            Assert.Equal(steerings[i], PlayerInput.instance.steering, 4);
        }
    }

    [Fact]
    public void VehicleChoiceWrapsBothWays()
    {
        // PreviousCar from vehicle 0 wraps to 2. Play with that locked vehicle starts no bike, and
        // NextCar wraps back to 0.
        Do("click PreviousCar");
        Assert.Equal(2, GameManager.instance.selectedMotor);
        Assert.True(Shown("Bike 2") && Selected(2));
        Do("play");
        Assert.Null(GameManager.instance.bike);
        Do("click NextCar");
        Assert.Equal(0, GameManager.instance.selectedMotor);
        Assert.True(Shown("Bike 0") && !Shown("Bike 2"));
    }

    [Fact]
    public void UnpaidProtectionsChangeNothingAndNoResumesTime()
    {
        GameManager.instance.CrashProtections = 0;
        Do("play", "hit Wall", "click BuyUnlimitedCrashProtections", "answer yes");
        Assert.Equal(0, GameManager.instance.CrashProtections);
        Assert.True(Shown("BuyCrashProtections"));
        // Answering no must set the time scale back to 1, although the test left it at 0.5.
        Time.timeScale = 0.5f;
        Do("click Buy3CrashProtections", "answer no");
        Assert.Equal(1, Time.timeScale);
        Assert.Equal(0, GameManager.instance.CrashProtections);
    }

    [Fact]
    public void PaidUnlockUnlocksEveryVehicleAndHidesTheLocks()
    {
        IOSStore.paying = true;
        // The paid unlock opens all three vehicles and hides every lock, and play then spawns the
        // selected vehicle 1 by name.
        Do("click NextCar", "click BuyUnlockAllCars", "answer yes");
        Assert.Equal(new[] { true, true, true }, GameManager.instance.unlockedCars);
        Assert.False(Shown("Button - Unlock") || Shown("Label"));
        Do("play");
        Assert.Equal("Vehicle 1", GameManager.instance.bike.name);
    }

    [Fact]
    public void ProtectionBoughtDuringTheCrashOfferRespawns()
    {
        GameManager.instance.CrashProtections = 0;
        IOSStore.paying = true;
        // Three bought from 0 leave 2 after the crash spends one. The offer closes, and the bike
        // is alive again within 9 seconds.
        Do("play", "hit Wall", "click Buy3CrashProtections", "answer yes");
        Assert.False(Shown("BuyCrashProtections"));
        Assert.Equal(2, GameManager.instance.CrashProtections);
        Do("wait 9");
        Assert.False(GameManager.instance.bikeBehaviour.dead);
        Do("click BuyUnlimitedCrashProtections", "answer yes");
        Assert.Equal(-1, GameManager.instance.CrashProtections);
    }

    [Fact]
    public void RestoreGivesBackOnlyPaidProducts()
    {
        IOSStore.paying = true;
        Do("click BuyUnlimitedCrashProtections", "answer yes");
        // Building the scene again without IOSStore.Clear keeps the paid purchase, so restore
        // brings back unlimited protections but not the unpaid car unlock.
        Scene.Build();
        Do("wait 0.02", "click RestorePurchases");
        Assert.Equal(-1, GameManager.instance.CrashProtections);
        Assert.False(GameManager.instance.unlockedCars[1]);
    }
}
