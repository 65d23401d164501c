/*
 * Checks GameController's mission flow through scripted input strings passed to Do, such as
 * clicks, key presses, waits, trigger entries and moves, and then reads the resulting scene
 * objects, PlayerPrefs, audio and the event log. Each test starts a level with Mission or a
 * level-select click and then follows one path: loading, pausing, passing, failing, rating or
 * watching a video. The timed tests depend on the order of the waits, because each wait advances
 * the clock from where the one before it stopped.
 */
using System.Linq;
using EVP;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MissionTests : GameTest
{
    /// <summary>
    /// Finishes level 4 successfully: it runs the checkpoints first and then drives into the
    /// parking trigger.
    /// </summary>
    static void ParkLevel4()
    {
        Mission(4);
        Checkpoints();
        Do("enter Parking Body");
    }

    [Fact]
    public void TheMissionSceneLoadsTheChosenLevelBehindItsLoadingScreen()
    {
        // Selecting level 5 loads GamePlay with Level5Manager, but the game stays hidden behind
        // the loading screen until HideLoading is clicked.
        Do("click Level5 SelectLevel GamePlay", "wait 1");
        Assert.NotNull(Get<Level5Manager>("GameManager"));
        Assert.False(Shown("GameManager"));
        Assert.Equal("Level 5 loading text 1", Text("LoadingTxt0"));
        Assert.Equal("Level 5 loading text 9", Text("LoadingTxt8"));
        Assert.Equal("LoadingLvlImg", Get<RawImage>("LoadingLevelImag").texture.name);
        Assert.False(Shown("HideLoadingBtn"));
        // The hide button stays hidden through the first second and appears by a total of 3.1
        // seconds, after the loading text is hidden.
        Do("wait 2.1");
        Assert.True(Shown("HideLoadingBtn"));
        Assert.False(Shown("LoadngTxt"));
        Assert.Equal(0.7f, Get<AudioSource>("Bgm").volume);
        Assert.True(Get<AudioSource>("Sounds").mute);

        // Closing the loading screen raises the game audio and lowers the music from 0.7 to 0.2.
        Do("click GameController HideLoading");
        Assert.True(Shown("GameManager"));
        Assert.True(Shown("MobileControls"));
        Assert.False(Shown("LoadingBg"));
        Assert.Equal(0.2f, Get<AudioSource>("Bgm").volume);
        Assert.False(Get<AudioSource>("Sounds").mute);
    }

    [Fact]
    public void LevelZeroFallsBackToLevelTen()
    {
        // Fills the nine tip slots, which the first test reads as LoadingTxt0 to LoadingTxt8,
        // before loading with no level chosen.
        GameController.LoadingIngameTxt = Enumerable.Repeat("tip", 9).ToArray();
        Do("click MenuManager LoadLevel GamePlay");
        Assert.NotNull(Get<Level10Manager>("GameManager"));
        Assert.Equal(10, GameController.CurLevleName);
    }

    [Fact]
    public void SpeedIsShownInKmhNeverNegative()
    {
        Mission(13);
        // A reverse speed of -3.4 is shown as a positive reading, so the display never carries a
        // minus sign.
        Do("speed Player 12.7");
        Assert.Equal("24 Km/h", Text("SpeedTxt"));
        Do("speed Player -3.4");
        Assert.Equal("6 Km/h", Text("SpeedTxt"));
    }

    [Fact]
    public void PauseBackRestartAndHome()
    {
        Mission(4);
        Do("click GameController PauseMenu");
        Assert.True(Shown("PausePanel"));
        Assert.False(Shown("MobileControls"));
        Assert.Equal(0f, Time.timeScale);
        // Escape while paused resumes play, and Escape during play opens the close prompt and
        // stops time again.
        Do("key Escape");
        Assert.False(Shown("PausePanel"));
        Assert.False(Shown("preClose"));
        Assert.Equal(1f, Time.timeScale);
        Do("key Escape");
        Assert.True(Shown("preClose"));
        Assert.Equal(0f, Time.timeScale);
        Do("click GameController BackToMenu");
        Assert.False(Shown("preClose"));
        Assert.Equal(1f, Time.timeScale);

        Do("click GameController OpenUrl https://example.com/more", "click GameController QuitTheGame");
        Assert.Equal(1, Count("Application.OpenURL https://example.com/more"));
        Assert.True(EngineHost.QuitCalled);
        Do("click GameController ResetLevel");
        // Mission(4) already loaded GamePlay once, so ResetLevel makes the count of scene loads 2.
        Assert.Equal(2, Count("Loaded scene GamePlay"));
        Assert.NotNull(Get<Level4Manager>("GameManager"));
        Do("click GameController PauseMenu", "click GameController HomeBtn");
        // Going home from the pause menu restores timeScale to 1, so the menu does not stay
        // frozen.
        Assert.Equal("CarRcMenu", EngineHost.SceneName);
        Assert.Equal(1f, Time.timeScale);
    }

    [Fact]
    public void BackIsIgnoredOnTheLoadingScreenAndAfterTheMissionEnds()
    {
        // Escape is ignored both on the loading screen and after parking, so the close prompt
        // never opens and time keeps running.
        Do("click Level4 SelectLevel GamePlay", "key Escape");
        Assert.False(Shown("preClose"));
        Do("click GameController HideLoading");
        Checkpoints();
        Do("enter Parking Body", "key Escape");
        Assert.False(Shown("preClose"));
        Assert.Equal(1f, Time.timeScale);
    }

    [Fact]
    public void APassPlaysItsSoundThenShowsTheRatedPanel()
    {
        ParkLevel4();
        Assert.True(GameController.MissionSuccess);
        Assert.Equal("Misssion Completed!", Get<Text>("MainInfoTxt").text);
        Assert.False(Shown("GamePlayUI"));
        Assert.False(Get<VehicleCameraController>("Main Camera").enabled);
        // From the moment of parking: the pass sound plays at 1 second and the advert panel
        // appears at 1.6. The interstitial shows by 4.2 while the result panel is still hidden,
        // and the result panel replaces the advert panel by 5.2.
        Do("wait 1");
        Assert.Equal(1, Count("AudioSource.Play Pass on GameController"));
        Do("wait 0.6");
        Assert.True(Shown("ShowLoadingAdvertPanel"));
        Do("wait 2.6");
        Assert.Equal(1, Count("AdMob: interstitial shown"));
        Assert.False(Shown("MissionAchivedPanel"));
        Do("wait 1");
        Assert.False(Shown("ShowLoadingAdvertPanel"));
        Assert.True(Shown("MissionAchivedPanel"));
        Assert.Equal(new[] { "Misssion Completed!", "Level 4", "Next level unlocked" },
            Enumerable.Range(0, 3).Select(i => Text("LevelFinalInfoTxt" + i)));
        Assert.StartsWith("Your Time : ", Text("LevelFinalInfoTxt3"));
        Assert.Equal("Well Done!", Text("Txt_AdColony"));
        Assert.Equal("YellowStar", Get<RawImage>("starsGot1").texture.name);
        Assert.False(Shown("WatchVideoBtn"));
        // A three-star pass stores 3 for this level and unlocks the next one by storing 4 for it.
        // The truck is then frozen in place.
        Assert.Equal(3, Pref("Level4"));
        Assert.Equal(4, Pref("Level5"));
        Assert.Equal(RigidbodyConstraints.FreezeAll, Get<Rigidbody>("Player").constraints);
    }

    [Fact]
    public void TheStoredRatingNeverDropsAndOneStarIsStoredOnlyWhenNothingWas()
    {
        Mission(13);
        // Only the fifth entry of the array is used here as the star count, and the first four are
        // filler.
        string[] Result(string stars) { return new[] { "a", "b", "c", "d", stars }; }
        GameController.instance.LevelFinalInfo(Result("1"));
        Assert.Equal(1, Pref("Level13"));
        Assert.Equal("Watch Video to Improve your Current Rating", Text("Txt_AdColony"));
        GameController.instance.LevelFinalInfo(Result("2"));
        Assert.Equal(2, Pref("Level13"));
        Assert.Equal("Good Try!", Text("Txt_AdColony"));
        // A lower score does not overwrite a higher one: after scores of 2 and then 1, the stored
        // value stays 2.
        GameController.instance.LevelFinalInfo(Result("1"));
        Assert.Equal(2, Pref("Level13"));
        GameController.instance.LevelFinalInfo(Result("3"));
        GameController.instance.LevelFinalInfo(Result("2"));
        Assert.Equal(3, Pref("Level13"));
        // A stored value above three is overwritten when three stars are scored, so 5 becomes 3.
        PlayerPrefs.SetInt("Level13", 5);
        GameController.instance.LevelFinalInfo(Result("3"));
        Assert.Equal(3, Pref("Level13"));
        Assert.Equal(4, Pref("Level14"));
    }

    [Theory]
    [InlineData(true)]
    [InlineData(false)]
    public void WithNoInterstitialReadyTheEndPanelComesAtOnceWithoutTheAdvertPanel(bool pass)
    {
        Mission(4);
        // With the ready flag at 0, the end panel appears directly, by 1.6 seconds after a pass or
        // 0.6 seconds after a fall into water.
        PlayerPrefs.SetInt("Interstitial Ready", 0);
        if (pass)
        {
            Checkpoints();
            Do("enter Parking Body", "wait 1.6");
        }
        else Do("enter Water Body", "wait 0.6");
        Assert.True(Shown(pass ? "MissionAchivedPanel" : "FailedMissionPaned"));
        Assert.False(Shown("ShowLoadingAdvertPanel"));
        Assert.Equal(0, Count("AdMob: interstitial shown"));
    }

    [Fact]
    public void AFailPlaysItsSoundAndShowsSaveMeUnderTheFailedPanel()
    {
        Mission(6);
        // Letting the AI car reach the start point and moving the player away is the failing path
        // for level 6.
        Do("enter StartPoint AiCar", "move Player 0 0 -100");
        Assert.Equal(1, Count("AudioSource.Play Fail on GameController"));
        // The Save me button is placed under the failed panel and stays hidden until the advert
        // sequence finishes, which is by 4.2 seconds.
        Assert.Same(Obj("FailedMissionPaned").transform, Obj("WatchVideoBtn").transform.parent);
        Assert.Equal("SaveMeTxtr", Get<Image>("WatchVideoBtn").sprite.name);
        Assert.Equal("Save me", Text("Txt_AdColony"));
        Assert.False(Get<VehicleCameraController>("Main Camera").enabled);
        Assert.False(Shown("MobileControls"));
        Assert.False(Shown("WatchVideoBtn"));
        Do("wait 0.6");
        Assert.True(Shown("ShowLoadingAdvertPanel"));
        Assert.False(Shown("FailedMissionPaned"));
        Do("wait 3.6");
        Assert.True(Shown("FailedMissionPaned"));
        Assert.True(Shown("WatchVideoBtn"));
        Assert.False(Shown("ShowLoadingAdvertPanel"));
    }

    [Fact]
    public void AVideoAfterAOneStarPassRaisesTheRatingAndNoVideoSaysSo()
    {
        Mission(10);
        // Parking in level 10 without passing the checkpoints earns one star, so the video button
        // is offered.
        Do("enter Parking Body", "wait 5.5");
        Assert.Equal(1, Pref("Level10"));
        Assert.True(Shown("WatchVideoBtn"));
        AdColony.Configure("1.0.3", "YOUR_ADCOLONY_APP_ID");
        // Right after Configure, the first click reports that no video is available and leaves the
        // rating unchanged. The second click plays the video and raises the rating to 2.
        Do("click GameController WatchVideoFun");
        Assert.Equal("No Video Available", Text("Txt_AdColony"));
        Assert.Equal(1, Pref("Level10"));

        Do("click GameController WatchVideoFun");
        Assert.Equal(1, Count("AdColony: rewarded video plays in zone YOUR_ADCOLONY_ZONE_ID"));
        Assert.Equal("Rating Improved!", Text("Txt_AdColony"));
        Assert.Equal(2, Pref("Level10"));
        Assert.Equal(4, Pref("Level11"));
        Assert.Equal("YellowStar", Get<RawImage>("starsGot0").texture.name);
        Assert.False(Shown("WatchVideoBtn"));
    }

    [Fact]
    public void WaterDestroysTheTruckOnceAndTheVideoReloadsTheLevel()
    {
        Mission(4);
        // Entering the water twice still produces one splash, one crash sound and one fail. The
        // splash appears at the truck's x and z, with its height set to 0.5.
        Do("move Player 40 0 60", "enter Water Body", "enter Water Body");
        Assert.Single(EngineHost.Objects, go => go.name == "SplashParticle");
        Assert.Equal(new Vector3(40, 0.5f, 60), Obj("SplashParticle").transform.position);
        Assert.Equal(1, Count("AudioSource.Play CrashSound on Water"));
        Assert.True(Shown("Explosion"));
        Assert.Equal(1, Count("AudioSource.Play Fail on GameController"));
        Do("wait 1.5");
        Assert.DoesNotContain(EngineHost.Objects, go => go.name == "Explosion");
        // After a failure caused by water, the video button reloads the level instead of rating
        // it, and the water flag is cleared.
        Do("click GameController WatchVideoFun");
        Assert.Equal(2, Count("Loaded scene GamePlay"));
        Assert.NotNull(Get<Level4Manager>("GameManager"));
        Assert.False(GameController.WaterDestruction);
    }
}
