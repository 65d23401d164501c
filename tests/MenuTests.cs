/*
 * Checks the menu scene that boot loads: the quit panel, the controls screen, the level and
 * vehicle choice, and the installed-app list.
 */
using EVP;
using UnityEngine;
using Xunit;

public class MenuTests : GameTest
{
    [Fact]
    public void BootLoadsTheMenu()
    {
        Assert.Equal("CarRcMenu", EngineHost.SceneName);
    }

    [Fact]
    public void EscapeTogglesTheQuitPanelAndTheMenuButtonsAct()
    {
        Do("key Escape");
        Assert.True(Shown("QuitPanel"));
        Do("click MenuManager BackToMain");
        Assert.False(Shown("QuitPanel"));
        Do("click MenuManager OpenUrl https://example.com/rate", "click MenuManager ExitTheGame");
        Assert.Equal(1, Count("Application.OpenURL https://example.com/rate"));
        Assert.True(EngineHost.QuitCalled);
        // Each analytics screen, "Menu" included, is logged exactly once over boot and these
        // clicks.
        foreach (string screen in new[] { "Menu", "Quit No", "Rate Us", "Quit Yes" })
            Assert.Equal(1, Count("GoogleAnalytics: screen " + screen));
    }

    [Fact]
    public void ControlsScreenOpensClosesAndTheTiltChoiceLoadsFreeDrive()
    {
        Do("click MenuManager ShowControls", "wait 0.02");
        Assert.True(Shown("GameControls"));
        Assert.False(Shown("MainPanel"));
        // Escape closes the controls screen back to the main panel without opening the quit panel.
        Do("key Escape", "wait 0.02");
        Assert.False(Shown("GameControls"));
        Assert.True(Shown("MainPanel"));
        Assert.False(Shown("QuitPanel"));

        // Choosing tilt loads the Level scene with tilt on and the button controls hidden.
        Do("click MenuManager ShowControls", "click MenuManager MobileControls true", "wait 0.02");
        Assert.Equal("Level", EngineHost.SceneName);
        Assert.True(VehicleStandardInput.TiltControl);
        Assert.False(Shown("BtnsInputControls"));
    }

    [Fact]
    public void ChoosingALevelAndAVehicleSetsWhatTheNextScenesRead()
    {
        VehicleStandardInput.TiltControl = true;
        // The loading screen is looked up before the clicks that switch to GamePlay, so the
        // assertion reads the menu's own object.
        GameObject loadingScreen = Obj("LoadingScreen");
        Do("click SelectionMenu SelectVehicle T5", "click Level12 SelectLevel GamePlay");
        Assert.Equal(12, GameController.CurLevleName);
        // Index 8 holds the ninth of the level's loading texts; these clicks also turn tilt back
        // off.
        Assert.Equal("Level 12 loading text 9", GameController.LoadingIngameTxt[8]);
        Assert.Equal("LoadingLvlImg", GameController.LoadingLvlImgInGame.name);
        Assert.True(loadingScreen.activeSelf);
        Assert.False(VehicleStandardInput.TiltControl);
        Assert.Equal(1, Count("AudioSource.PlayOneShot impact on MenuManager"));
        Assert.Equal("GamePlay", EngineHost.SceneName);
        Assert.Equal("T5", SelectionMenu.SelectedVehicle);
    }

    [Fact]
    public void InstalledAppsAreListedOneALine()
    {
        Do("wait 0.02");
        // After a short wait the list is empty until apps are reported; each app then takes a line
        // ending in a newline.
        Assert.Equal("", Get<GUIText>("InstalledApps").text);
        Do("app com.example.one", "app com.example.two");
        Assert.Equal("com.example.one\ncom.example.two\n", Get<GUIText>("InstalledApps").text);
    }
}
