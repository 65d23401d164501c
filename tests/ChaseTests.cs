/*
 * Plays the chase, gang, ball, free-drive and gizmo missions through text commands, and checks the
 * readouts, the failure state and the stars saved under "Level" plus the level number. Gap places
 * the player a set distance behind the rival, so each test sets the chase distance the game
 * measures. Failure tests keep one order: the failing event ends the game, WatchVideoFun puts
 * things back and holds them still, and AftervideoWatchedFailed lets them move again.
 */
using System.Globalization;
using System.Linq;
using EVP;
using SWS;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ChaseTests : GameTest
{
    /// <summary>Puts the player the given distance behind the rival, at its height.</summary>
    static void Gap(string rival, float distance)
    {
        Vector3 at = Obj(rival).transform.position;
        // Only z changes: with the rival at (0, 0, 100) and a distance of 10.5 this runs "move
        // Player 0 0 89.5". The invariant culture keeps the decimal point a dot on any machine.
        Do(string.Format(CultureInfo.InvariantCulture, "move Player {0} {1} {2}", at.x, at.y, at.z - distance));
    }

    static Color ReadoutColour() { return Get<Text>("Objective1Txt").color; }

    [Fact]
    public void FollowingTheCarTracksFromTheStartPointUntilTheEndPoint()
    {
        Mission(6);
        Gap("AiCar", 40);
        // Before the start trigger fires, the readout shows " --" even at a gap of 40.
        Assert.Equal(" --", Text("Objective1Txt"));
        Gap("AiCar", 2);
        Do("enter StartPoint AiCar");
        Assert.False(Get<BoxCollider>("StartPoint").enabled);
        Gap("AiCar", 10.5f);
        // A gap of 10.5 shows 10 in both the live readout and the recorded maximum.
        Assert.Equal("10", Text("Objective1Txt"));
        Assert.Equal("MAX Distance : 10", Text("Objective2txt"));
        Do("enter EndPoint AiCar");
        Assert.Equal("No one can defeat you! Go to the Parking pad!", Text("MainInfoTxt"));
        Assert.False(Get<SAICSmartAICar>("AiCar").enabled);
        Assert.Equal(RigidbodyConstraints.FreezeAll, Get<Rigidbody>("AiCar").constraints);
        // After the end point the rival is stopped, so a gap of 40 no longer fails, and parking
        // with a largest gap near 10 gives 3 stars.
        Gap("AiCar", 40);
        Assert.False(GameController.GameIsEnd);
        Do("enter Parking Body");
        Assert.Equal(3, Pref("Level6"));
    }

    [Fact]
    public void DistanceColoursFailOnceAndSaveMePutsBothCarsBack()
    {
        Mission(8);
        Gap("AiCar", 2);
        Do("enter StartPoint AiCar");
        Gap("AiCar", 22.5f);
        Assert.Equal(Color.yellow, ReadoutColour());
        Gap("AiCar", 27.5f);
        Assert.Equal(Color.red, ReadoutColour());
        // A gap of 12 turns the readout white again, so the colour follows the current gap rather
        // than the largest one.
        Gap("AiCar", 12);
        Assert.Equal(Color.white, ReadoutColour());
        Gap("AiCar", 31);
        Do("wait 1");
        Assert.True(GameController.GameIsEnd);
        Assert.True(Get<Rigidbody>("Player").isKinematic);
        // The fail sound plays once, and reaching the end point after failing no longer turns the
        // main text green.
        Assert.Equal(1, Count("AudioSource.Play Fail on GameController"));
        Do("enter EndPoint AiCar");
        Assert.NotEqual(Color.green, Get<Text>("MainInfoTxt").color);

        // Save me puts both cars on their restart markers and leaves the rival's AI off at
        // waypoint 5, with Level9 still at 0, until AftervideoWatchedFailed starts everything
        // again.
        Do("click GameController WatchVideoFun");
        Assert.Equal(Obj("PlayerRestart").transform.position, Obj("Player").transform.position);
        Assert.Equal(Obj("RivalRestart").transform.position, Obj("AiCar").transform.position);
        Assert.False(Get<SAICSmartAICar>("AiCar").enabled);
        Assert.Equal(5, Get<SAICSmartAICar>("AiCar").currentWaypoint);
        Assert.Equal("Follow the Car Again!", Text("MainInfoTxt"));
        Assert.Equal(0, Pref("Level9"));
        Do("click GameController AftervideoWatchedFailed");
        Assert.True(Get<SAICSmartAICar>("AiCar").enabled);
        Assert.False(Get<Rigidbody>("AiCar").isKinematic);
        Assert.False(Get<Rigidbody>("Player").isKinematic);
        Assert.Equal("12", Text("Objective1Txt"));
    }

    /// <summary>
    /// Rows come in pairs around each star threshold: level 6 gives 3 stars at a largest gap of
    /// 20.5 and 2 at 21.5, and level 8 drops from 2 to 1 between 28.5 and 29.5.
    /// </summary>
    [Theory]
    [InlineData(6, "AiCar", 20.5f, 3)]
    [InlineData(6, "AiCar", 21.5f, 2)]
    [InlineData(8, "AiCar", 28.5f, 2)]
    [InlineData(8, "AiCar", 29.5f, 1)]
    [InlineData(11, "HeliCopter", 8.5f, 3)]
    [InlineData(11, "HeliCopter", 14.5f, 2)]
    [InlineData(11, "HeliCopter", 15.5f, 1)]
    [InlineData(16, "HeliCopter", 10.5f, 3)]
    [InlineData(16, "HeliCopter", 11.5f, 2)]
    [InlineData(16, "HeliCopter", 16.5f, 1)]
    public void ChasesRateByTheLargestDistance(int level, string rival, float distance, int stars)
    {
        Mission(level);
        Gap(rival, 2);
        // On levels below 10 the rival car trips StartPoint itself; on the helicopter levels the
        // Rotor object trips it.
        Do("enter StartPoint " + (level < 10 ? "AiCar" : "Rotor"));
        Gap(rival, distance);
        Do("enter Parking Body");
        Assert.Equal(stars, Pref("Level" + level));
    }

    [Fact]
    public void TheHelicopterFliesItsPathFromTheStartTriggerToTheEndPoint()
    {
        Mission(11);
        Transform heli = Obj("HeliCopter").transform;
        Do("enter HeliStart Body");
        Assert.True(Get<CopterRotor>("Rotor").enabled);
        Assert.True(Get<AudioSource>("Rotor").enabled);
        Do("wait 1");
        // Precision 1 compares to one decimal place: one second after HeliStart the helicopter is
        // near z 22.
        Assert.Equal(22f, heli.position.z, 1);
        Assert.NotEqual(0f, Obj("Rotor").transform.eulerAngles.y);
        Gap("HeliCopter", 2);
        Do("enter HeliPoint0 Rotor", "enter StartPoint Rotor");
        float before = heli.position.z;
        Do("wait 1");
        // Once past HeliPoint0 and StartPoint, the helicopter covers about 8 units of z per
        // second.
        Assert.Equal(8f, heli.position.z - before, 1);
        Do("enter HeliPoint2 Rotor");
        Assert.False(Get<CopterRotor>("Rotor").enabled);
        Assert.False(Get<AudioSource>("Rotor").enabled);
        // HeliPoint2 ends the chase: the rotor's collider stops being a trigger, and a later gap
        // of 40 does not fail.
        Assert.False(Get<BoxCollider>("Rotor").isTrigger);
        Assert.Equal("No one can defeat you! Go to the Parking pad!", Text("MainInfoTxt"));
        Gap("HeliCopter", 40);
        Assert.False(GameController.GameIsEnd);
    }

    [Fact]
    public void SaveMeStopsTheHelicopterAtItsRestartPointAndRestartFliesItAgain()
    {
        Mission(11);
        Gap("HeliCopter", 2);
        Do("enter HeliStart Body", "enter StartPoint Rotor");
        Gap("HeliCopter", 31);
        Assert.True(GameController.GameIsEnd);
        Do("click GameController WatchVideoFun", "wait 1");
        Transform heli = Obj("HeliCopter").transform;
        // After save me and one second, the helicopter waits on RivalRestart with its path mover
        // and rotor off.
        Assert.Equal(Obj("RivalRestart").transform.position, heli.position);
        Assert.False(Get<splineMove>("HeliCopter").enabled);
        Assert.False(Get<CopterRotor>("Rotor").enabled);
        Assert.True(Get<Rigidbody>("Player").isKinematic);
        Assert.False(GameController.GameIsEnd);
        Do("click GameController AftervideoWatchedFailed", "wait 1");
        Assert.True(Get<CopterRotor>("Rotor").enabled);
        Assert.True(heli.position.z > Obj("RivalRestart").transform.position.z);
        Assert.False(Get<Rigidbody>("Player").isKinematic);
        Assert.False(GameController.GameIsEnd);
    }

    [Fact]
    public void KnockingOutEveryGangCarEndsTheMission()
    {
        Mission(7);
        Assert.Equal("Destroy Gansters!", Text("MainInfoTxt"));
        Do("click GameManager GangsCarColl");
        // Each GangsCarColl takes one car off the three; at 0/3 the mission completes with 3
        // stars.
        Assert.Equal("2/3", Text("Objective1Txt"));
        Do("click GameManager GangsCarColl", "click GameManager GangsCarColl");
        Assert.Equal("0/3", Text("Objective1Txt"));
        Assert.Equal("Misssion Completed!", Text("MainInfoTxt"));
        Assert.Equal(3, Pref("Level7"));
    }

    [Theory]
    [InlineData(7, 2, "Body", 2)]
    [InlineData(18, 1, "AiCarCollider", 1)]
    public void TheGangsCheckPointRatesByTheCarsLeft(int level, int knockedOut, string arriving, int stars)
    {
        Mission(level);
        Repeat(knockedOut, "click GameManager GangsCarColl");
        // The stars follow how many cars were knocked out when GangsPoint is reached, whether the
        // player's Body or the AiCarCollider arrives.
        Do("enter GangsPoint " + arriving);
        Assert.Equal(stars, Pref("Level" + level));
    }

    [Fact]
    public void AllGangCarsLeftFailsAndSaveMePutsThemBack()
    {
        Mission(18);
        Do("enter GangsPoint Body", "wait 0.1");
        Assert.Equal("Mission Failed!", Text("MainInfoTxt"));
        Assert.False(Shown("GangCar0"));
        Assert.Equal(1, Count("AudioSource.Play Fail on GameController"));
        Do("click GameManager GangsCarColl");
        // A knockout after the failure leaves the count at 3, with a leading space in the readout.
        Assert.Equal(" 3/3", Text("Objective1Txt"));

        Do("click GameController WatchVideoFun");
        Assert.True(Shown("GangCar0"));
        // The restore markers are crossed: GangCar0 goes to FailedAiCarPos2 and GangCar2 goes to
        // FailedAiCarPos0.
        Assert.Equal(Obj("FailedAiCarPos2").transform.position, Obj("GangCar0").transform.position);
        Assert.Equal(Obj("FailedAiCarPos0").transform.position, Obj("GangCar2").transform.position);
        Assert.Equal(Obj("FailedAiCarPos3").transform.position, Obj("Player").transform.position);
        Assert.Equal(6, Get<SAICSmartAICar>("GangCar1").currentWaypoint);
        Assert.False(Get<SAICSmartAICar>("GangCar1").enabled);
        Do("click GameController AftervideoWatchedFailed");
        Assert.True(Get<SAICSmartAICar>("GangCar1").enabled);
        Assert.False(Get<Rigidbody>("GangCar1").isKinematic);
    }

    [Fact]
    public void EachBallCountsOnceAndTheThirdFailsUntilSaveMeResetsThem()
    {
        Mission(21);
        // A ball counts once however often it hits the ground, and a ball hitting the player does
        // not count.
        Do("hit Ball0 Ground", "hit Ball0 Ground");
        Assert.Equal(": 1/3", Text("Objective1Txt"));
        Do("hit Ball1 Player", "hit Ball1 Ground");
        Assert.Equal(": 2/3", Text("Objective1Txt"));
        Assert.StartsWith("Warning: 1 ball remaining", Text("MainInfoTxt"));
        Do("hit Ball2 Ground");
        Assert.True(GameController.GameIsEnd);
        Assert.True(Get<Rigidbody>("Player").isKinematic);

        // Ball1 is moved away first, so the check shows save me returning it to BallStart1.
        Do("move Ball1 5 0 5", "click GameController WatchVideoFun");
        Assert.Equal(": 0/3", Text("Objective1Txt"));
        Assert.Equal("Try Again!", Text("MainInfoTxt"));
        Assert.Equal(Obj("BallStart1").transform.position, Obj("Ball1").transform.position);
        Assert.True(Get<Rigidbody>("Ball1").isKinematic);
        Do("click GameController AftervideoWatchedFailed", "hit Ball1 Ground");
        Assert.False(Get<Rigidbody>("Ball1").isKinematic);
        Assert.Equal(": 1/3", Text("Objective1Txt"));
        // After parking, a further fall leaves the count at 1 and the level at 2 stars.
        Do("enter Parking Body", "hit Ball2 Ground");
        Assert.Equal(": 1/3", Text("Objective1Txt"));
        Assert.Equal(2, Pref("Level21"));
    }

    /// <summary>
    /// Together with the test above: no fallen ball gives 3 stars, one gives 2 and two give 1.
    /// </summary>
    [Theory]
    [InlineData(0, 3)]
    [InlineData(2, 1)]
    public void CargoBallsRateByTheBallsThatFell(int fallen, int stars)
    {
        Mission(21);
        for (int i = 0; i < fallen; i++) Do("hit Ball" + i + " Ground");
        Do("enter Parking Body");
        Assert.Equal(stars, Pref("Level21"));
    }

    [Fact]
    public void FreeDriveLevelSwitchesTheVehicleByReloadingAndItsWaterFailsTheMission()
    {
        Mission(14);
        Assert.True(Shown("F1Car"));
        Assert.False(Shown("EdyCar"));
        Assert.Equal("Expore the Whole Envoirnment!", Text("MainInfoTxt"));
        Do("gui EdyCar");
        // Choosing EdyCar reloads GamePlay, so two loads of the scene are logged in all and the
        // chosen car is the one shown.
        Assert.Equal(2, Count("Loaded scene GamePlay"));
        Assert.True(Shown("EdyCar"));
        Assert.False(Shown("F1Car"));
        Do("click GameController HideLoading", "enter Water Body");
        Assert.True(GameController.WaterDestruction);
        Assert.Equal(1, Count("AudioSource.Play Fail on GameController"));
    }

    [Fact]
    public void WaypointGizmosDrawSpheresAndLinks()
    {
        Mission(6);
        Do("gizmos");
        // Each of the five waypoints gives a cyan sphere at alpha 0.3 and a wire sphere of radius
        // 20. Green lines join them, and the one from z 200 to z 40 appears three times.
        Assert.Equal(5, EngineHost.Output.Count(l => l.StartsWith("Gizmos.DrawSphere ") && l.EndsWith("RGBA(0.000, 1.000, 1.000, 0.300)")));
        Assert.Equal(5, EngineHost.Output.Count(l => l.StartsWith("Gizmos.DrawWireSphere ") && l.Contains("radius 20")));
        Assert.Equal(1, Count("Gizmos.DrawLine (0.0, 0.0, 40.0) to (0.0, 0.0, 80.0) RGBA(0.000, 1.000, 0.000, 1.000)"));
        Assert.Equal(3, Count("Gizmos.DrawLine (0.0, 0.0, 200.0) to (0.0, 0.0, 40.0) RGBA(0.000, 1.000, 0.000, 1.000)"));
    }
}
