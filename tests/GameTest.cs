// What every test starts from: the game booted through the example host's own scenes, with the
// game's static state as a new run of the program has it; commands as the host runs them.
using System.Linq;
using EVP;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class GameTest
{
    protected GameTest()
    {
        GameController.CurLevleName = 0;
        GameController.LoadingIngameTxt = null;
        GameManger.gameStop = false;
        VehicleStandardInput.TiltControl = false;
        SelectionMenu.SelectedVehicle = null;
        LevelFreeDriveManager.CurCar = 0;
        IAS_Manager.Instance.InstalledApps.Clear();
        Commands.Boot();
    }

    protected static void Do(params string[] lines)
    {
        foreach (string line in lines) Commands.Run(line);
    }

    protected static void Repeat(int times, string line) { Do(Enumerable.Repeat(line, times).ToArray()); }

    /// <summary>Chooses level n in the menu, waits out the loading screen and starts the level.</summary>
    protected static void Mission(int n)
    {
        Do("click Level" + n + " SelectLevel GamePlay", "wait 3.1", "click GameController HideLoading", "wait 0.02");
    }

    /// <summary>Drives through the three checkpoints of a checkpoint level.</summary>
    protected static void Checkpoints() { Do("enter Checkpoint0 Body", "enter Checkpoint1 Body", "enter Checkpoint2 Body"); }

    /// <summary>The scene's object of that name, active or not.</summary>
    protected static GameObject Obj(string name) { return EngineHost.Objects.First(go => go.name == name); }

    protected static T Get<T>(string name) where T : Component { return Obj(name).GetComponent<T>(); }

    protected static string Text(string name) { return Get<Text>(name).text; }

    protected static bool Shown(string name) { return Obj(name).activeInHierarchy; }

    protected static int Count(string line) { return EngineHost.Output.Count(l => l == line); }

    protected static int Pref(string key) { return PlayerPrefs.GetInt(key); }
}
