/*
 * Runs the free-drive scene from boot, started with the button controls through MenuManager
 * MobileControls false, and checks fuel, the advert, the panels and the driving buttons. FuelGauge
 * reads the fuel bar's x scale, which is about 1 when the tank is full.
 */
using EVP;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class FreeDriveTests : GameTest
{
    static float FuelGauge() { return Obj("Fuel").transform.localScale.x; }

    [Fact]
    public void FuelDrainsRunsOutThroughTheAdvertAndRefills()
    {
        Do("click SelectionMenu SelectVehicle Police", "click MenuManager MobileControls false", "speed Player 10", "wait 9.5");
        Assert.True(Shown("Police"));
        Assert.False(Shown("T5"));
        Assert.True(Shown("SirenBtn"));
        Assert.True(Shown("BtnsInputControls"));
        Assert.Equal("20 Km/h", Text("SpeedTxt"));
        // After 9.5 seconds at speed 10 the gauge is between 0.66 and 0.7, and the airport walls
        // appear between 9.5 and 10.1 seconds.
        Assert.InRange(FuelGauge(), 0.66f, 0.7f);
        Assert.False(Shown("AirportWalls"));
        Do("wait 0.6");
        Assert.True(Shown("AirportWalls"));

        // About 32 seconds in, the fuel is out: the main panel hides and the car can no longer
        // move in x or z.
        Do("wait 22");
        Assert.Equal("Fuel Ends!", Text("FuelEndsText"));
        Assert.True(Shown("FuelEmpty"));
        Assert.False(Shown("MainPanel"));
        Assert.Equal(RigidbodyConstraints.FreezePositionX | RigidbodyConstraints.FreezePositionZ, Get<Rigidbody>("Player").constraints);
        Do("wait 2");
        Assert.Equal("Loading Advert", Text("FuelEndsText"));
        Do("wait 3");
        // Two seconds later the text reads Loading Advert, and three seconds after that the
        // interstitial count reaches 2.
        Assert.Equal(2, Count("AdMob: interstitial shown"));
        Assert.False(Shown("FuelEmpty"));
        Assert.Equal(0f, Obj("FuelRefillPanel").transform.localPosition.y);

        // Refilling slides the panel from y 0 to -450 within a second, fills the gauge to about 1
        // and frees the car.
        Do("click GameManager FuelRefillBtn", "wait 1");
        Assert.Equal(-450f, Obj("FuelRefillPanel").transform.localPosition.y);
        Assert.False(GameManger.gameStop);
        Assert.True(Shown("MainPanel"));
        Assert.InRange(FuelGauge(), 1f, 1.05f);
        Assert.Equal(RigidbodyConstraints.None, Get<Rigidbody>("Player").constraints);
    }

    [Fact]
    public void RestartingAfterTheFuelRanOutStartsARunningGame()
    {
        // After 31 seconds without driving the game is stopped, and restarting gives a running
        // game within two seconds.
        Do("click MenuManager MobileControls false", "wait 31");
        Assert.True(GameManger.gameStop);
        Do("click GameManager RestartTheGame", "wait 2");
        Assert.False(GameManger.gameStop);
        Assert.False(Shown("FuelEmpty"));
        Assert.True(Shown("MainPanel"));
    }

    [Fact]
    public void TheFreeDriveButtonsAct()
    {
        Do("click MenuManager MobileControls false", "speed Player 5", "key Escape");
        Assert.True(Shown("QuitPanel"));
        Assert.False(Shown("OptionsPanel"));
        Assert.Equal(0f, Get<Rigidbody>("Player").velocity.magnitude);
        Do("click GameManager BackToGame");
        Assert.False(Shown("QuitPanel"));
        Assert.True(Shown("ControlsPanel"));

        Do("click GameManager PoliceSiren");
        Assert.False(Shown("PoliceSiren"));
        Assert.Equal(Color.white, Get<Image>("SirenBtn").color);
        Do("click GameManager PoliceSiren");
        Assert.True(Shown("PoliceSiren"));
        Assert.Equal(Color.yellow, Get<Image>("SirenBtn").color);

        // Reset keeps the yaw of 90 but zeroes the pitch of 30 and the roll of 10 and stops the
        // car; RestCamera picks view 1.
        Obj("Player").transform.eulerAngles = new Vector3(30, 90, 10);
        Do("speed Player 4", "click GameManager ResetTheCar", "click GameManager RestCamera");
        Assert.Equal(new Vector3(0, 90, 0), Obj("Player").transform.eulerAngles);
        Assert.Equal(0f, Get<Rigidbody>("Player").velocity.magnitude);
        Assert.Equal(1, Get<VehicleCameraController>("Main Camera").cameraView);

        Do("click GameManager OpenUrl https://example.com/rate", "click GameManager RestartTheGame");
        Assert.Equal(1, Count("Application.OpenURL https://example.com/rate"));
        Assert.Equal(2, Count("Loaded scene Level"));
        Do("click GameManager QuitTheGame");
        Assert.True(EngineHost.QuitCalled);
        Do("click GameManager LoadLevel CarRcMenu");
        Assert.Equal("CarRcMenu", EngineHost.SceneName);
        // These screen names differ from the menu's: " Quit No" has a leading space and "Rate us"
        // has a lower-case u.
        foreach (string screen in new[] { " Quit No", "Rate us", "Quit Yes" })
            Assert.Equal(1, Count("GoogleAnalytics: screen " + screen));
    }
}
