/*
 * Plays the checkpoint, time-trial, pickup, cargo, pedestrian and destruction levels through text
 * commands, and checks the messages and the stars saved under "Level" plus the level number.
 * Checkpoints drives through the three checkpoints before the parking pad, which ends and rates a
 * level. Tests that fail a level go through WatchVideoFun and then AftervideoWatchedFailed.
 */
using System.Collections.Generic;
using System.Linq;
using EVP;
using UnityEngine;
using Xunit;

public class LevelTests : GameTest
{

    [Fact]
    public void CheckpointsAdvanceOneByOneAndParkingEndsTheTrial()
    {
        Mission(1);
        // Only the next checkpoint is shown; entering it hides it and shows the one after.
        Assert.True(Shown("Checkpoint0"));
        Assert.False(Shown("Checkpoint1"));
        Assert.Equal("Border Not touched", Text("Objective2txt"));
        Do("enter Checkpoint0 Body");
        Assert.False(Shown("Checkpoint0"));
        Assert.True(Shown("Checkpoint1"));
        Do("enter Checkpoint1 Body", "enter Checkpoint2 Body");
        Assert.True(Shown("Parking"));
        Assert.True(Get<ParkingPointColor>("Parking").enabled);
        Assert.Equal("Good Work! Go to the Parking pad!", Text("MainInfoTxt"));
        // A border touch after the checkpoints still counts: level 1 then gets 2 stars, and the
        // parking colour script switches off once parked.
        Do("enter Border Body");
        Assert.Equal("Border Touched!", Text("Objective2txt"));
        Assert.Equal(Color.red, Get<UnityEngine.UI.Text>("Objective2txt").color);
        Do("enter Parking Body");
        Assert.False(Get<ParkingPointColor>("Parking").enabled);
        Assert.Equal(2, Pref("Level1"));
        Do("enter Border Body");
        Assert.Equal(4, Count("AudioSource.Play PointCollect on GameManager"));
    }

    /// <summary>
    /// Rows bracket each level's time limit and the border penalty. Level 1 gives 3 stars at 20
    /// seconds and 2 at 23, and a border touch at 23 gives 1. Level 5 falls to 1 star at 41 seconds
    /// even without a touch.
    /// </summary>
    [Theory]
    [InlineData(1, 20, false, 3)]
    [InlineData(1, 23, false, 2)]
    [InlineData(1, 23, true, 1)]
    [InlineData(9, 28, false, 3)]
    [InlineData(9, 31, false, 2)]
    [InlineData(9, 28, true, 2)]
    [InlineData(4, 33, false, 3)]
    [InlineData(4, 36, false, 2)]
    [InlineData(4, 36, true, 1)]
    [InlineData(5, 34, false, 3)]
    [InlineData(5, 38, true, 2)]
    [InlineData(5, 41, false, 1)]
    [InlineData(13, 36, false, 2)]
    [InlineData(13, 36, true, 1)]
    [InlineData(15, 31, false, 2)]
    [InlineData(15, 31, true, 1)]
    public void TimeTrialsRateByTimeAndBorderCollision(int level, int seconds, bool touched, int stars)
    {
        Mission(level);
        if (touched) Do("enter Border Body");
        Do("wait " + seconds);
        Checkpoints();
        Do("enter Parking Body");
        Assert.Equal(stars, Pref("Level" + level));
        // The final panel reports the waited seconds, and a border entry after parking does not
        // change the recorded border text.
        Assert.StartsWith("Your Time : " + seconds, GameController.instance.LevelFinalInfoTxt[3].text);
        Do("enter Border Body");
        Assert.Equal(touched ? "Border Touched!" : "Border Not touched", Text("Objective2txt"));
    }

    /// <summary>
    /// Each level has two pickups, and the parking message appears only at 2/2. Two, one or no
    /// pickups give 3, 2 or 1 stars.
    /// </summary>
    [Theory]
    [InlineData(2, 2, 3)]
    [InlineData(17, 1, 2)]
    [InlineData(19, 0, 1)]
    public void StarCollectionCountsPickupsAndRatesAtTheParkingPad(int level, int pickups, int stars)
    {
        Mission(level);
        Assert.Equal(": 0/2", Text("Objective1Txt"));
        Repeat(pickups, "click GameManager StartCollection");
        Assert.Equal(": " + pickups + "/2", Text("Objective1Txt"));
        Assert.Equal(pickups == 2, Text("MainInfoTxt") == "Good Work! Go to the Parking pad!");
        Do("enter Parking Body");
        Assert.Equal(stars, Pref("Level" + level));
    }

    [Fact]
    public void CargoLevelHoldsTheTruckWhileEndedAndTheVideoReturnsTheCargo()
    {
        Mission(12);
        Do("click GameManager StartCollection", "move Cargo 30 0 30");
        // Ending the game directly shows the truck held kinematic within 0.1 seconds. Save me then
        // returns the moved cargo to CargoStart and frees the truck.
        GameController.GameIsEnd = true;
        Do("wait 0.1");
        Assert.True(Get<Rigidbody>("Player").isKinematic);
        Do("click GameController WatchVideoFun", "wait 0.1");
        Assert.Equal(Obj("CargoStart").transform.position, Obj("Cargo").transform.position);
        Assert.Equal("Try Again!", Text("MainInfoTxt"));
        Assert.False(Get<Rigidbody>("Player").isKinematic);
        Checkpoints();
        Do("enter Parking Body");
        Assert.Equal(2, Pref("Level12"));
    }

    [Fact]
    public void PedestrianCountdownFailsOnceAndSaveMeClearsHitsAndRestartsTheClock()
    {
        Mission(3);
        Do("wait 1");
        // The pedestrian countdown starts at 60 and reads 59 after a second; reaching zero fails
        // the level once.
        Assert.Equal("59", Text("Objective1Txt"));
        Do("click GameManager PedestrianTouch", "click GameManager PedestrianTouch");
        Assert.Equal("Pedestrian hit : 2", Text("Objective2txt"));
        Do("wait 60");
        Assert.True(GameController.GameIsEnd);
        Assert.True(Get<Rigidbody>("Player").isKinematic);
        Assert.Equal(1, Count("AudioSource.Play Fail on GameController"));

        // Save me clears the hit count and shows the restart panel; after restarting, the clock
        // reads 59 again a second later.
        Do("click GameController WatchVideoFun");
        Assert.Equal("Pedestrian hit : 0", Text("Objective2txt"));
        Assert.True(Shown("FailRestGame"));
        Assert.False(Shown("FailedMissionPaned"));
        Assert.True(Get<VehicleCameraController>("Main Camera").enabled);
        Do("click GameController AftervideoWatchedFailed", "wait 1");
        Assert.False(Shown("FailRestGame"));
        Assert.Equal("59", Text("Objective1Txt"));
        Assert.False(Get<Rigidbody>("Player").isKinematic);
        Do("click GameManager PedestrianTouch", "enter Parking Body");
        Assert.Equal(2, Pref("Level3"));
    }

    [Theory]
    [InlineData(10, 6, 3)]
    [InlineData(10, 5, 2)]
    [InlineData(10, 4, 1)]
    [InlineData(26, 12, 3)]
    [InlineData(26, 9, 2)]
    [InlineData(26, 8, 1)]
    public void DestroyedObjectsAreCountedAndRated(int level, int destroyed, int stars)
    {
        Mission(level);
        Repeat(destroyed, "click GameManager ObjectSDestruction");
        // Level 10 counts out of 6 and is rated at the parking pad. Level 26 counts with no upper
        // limit and has not succeeded at 89 seconds but has by 92.
        if (level == 10)
        {
            Assert.Equal(": " + destroyed + "/6", Text("Objective1Txt"));
            Assert.Equal(destroyed == 6, Text("MainInfoTxt") == "Good Work! Go to the Parking pad!");
            Do("enter Parking Body");
        }
        else
        {
            Assert.Equal("Objects Destroyed : " + destroyed, Text("Objective2txt"));
            Do("wait 89");
            Assert.False(GameController.MissionSuccess);
            Do("wait 3");
            Assert.Equal("Misssion Completed!", Text("MainInfoTxt"));
            Assert.Equal(1, Count("AudioSource.Play Pass on GameController"));
        }
        Assert.Equal(stars, Pref("Level" + level));
    }

    [Fact]
    public void TheParkingPadSwingsFromWhiteToYellowAndBackEveryTwoSeconds()
    {
        Mission(1);
        Checkpoints();
        // Samples the blue channel every 0.02 seconds for two seconds. White has a blue of 1 and
        // yellow about 0.016, so the minimum falls under 0.04 and the maximum goes above 0.97.
        List<float> blue = new List<float>();
        for (int i = 0; i < 100; i++)
        {
            Do("wait 0.02");
            blue.Add(Get<MeshRenderer>("Parking").material.color.b);
        }
        Assert.InRange(blue.Min(), 0f, 0.04f);
        Assert.InRange(blue.Max(), 0.97f, 1f);
        // Two more seconds give the same blue to two decimal places, so the swing repeats every
        // two seconds.
        Do("wait 2");
        Assert.Equal(blue.Last(), Get<MeshRenderer>("Parking").material.color.b, 2);
    }
}
