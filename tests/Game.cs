using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using static Session;

// The stand-in is global state: tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Starts the game once, as a player does on a first run, then opens levels for the tests.</summary>
static class Game
{
    public static readonly int opened;

    static Game()
    {
        PlayerPrefs.DeleteAll();
        EngineHost.sceneBuilder = Scenes.Build;
        SceneManager.LoadScene(0);
        Run(0.1f);
        opened = SceneManager.GetActiveScene().buildIndex;
    }

    public static Transform Menu => MainMenu.instance.transform;
    public static bool Shown(string name) => Menu.Find(name).gameObject.activeSelf;
    public static enableballs Part(string name) => GameObject.Find(name).transform.GetChild(0).GetComponent<enableballs>();
    public static AudioSource Source(string sound) => AudioManager.instance.sounds.First(s => s.name == sound).source;

    public static player Level(int index)
    {
        Input.held = false;
        AndroidJavaObject.calls.Clear();
        SceneManager.LoadScene(index);
        EngineHost.Frame();
        return GameObject.Find("player").GetComponent<player>();
    }

    public static player Running()
    {
        player p = Level(1);
        Press(Menu, "StartBtn");
        return p;
    }
}
