// Test helper: a new game on the host example's scenes, driven by the example's own commands.
using System;
using System.IO;
using GameStart;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

static class Game
{
    public static string SavePath => Path.Combine(Application.persistentDataPath, "save.json");

    // Resets the stand-in and the scripts' statics, gives a new save folder (with this save, or the
    // first save's defaults outside the main menu), and opens the scene.
    public static void New(string scene, GameData save = null)
    {
        Host.Reset();
        Host.SetSaveFolder(Path.Combine(Path.GetTempPath(), "lawn-tests", Guid.NewGuid().ToString("N")));
        if (save != null || scene != "Zhucaidan") Write(save ?? new GameData());
        Scenes.Register();
        SceneManager.LoadScene(scene);
        Host.Step();
        Host.Step();
    }

    // Runs the example's commands (click NAME, wait SECONDS, ...); each must be understood.
    public static void Do(params string[] commands)
    {
        foreach (string c in commands) Assert.True(Program.Run(c), c);
    }

    public static GameData Save => JsonUtility.FromJson<GameData>(File.ReadAllText(SavePath));
    public static void Write(GameData data) => File.WriteAllText(SavePath, JsonUtility.ToJson(data));

    public static GameObject Find(string name) => GameObject.Find(name) ?? GameObject.Find(name + "(Clone)");
    public static T Get<T>(string name) => Find(name).GetComponent<T>();
    public static First First => Get<First>("Main Camera");
    public static string Scene => SceneManager.GetActiveScene().name;

    // A level opened from the level select (levels 10-19 are on its second page).
    public static void Level(int level, GameData save = null, float wait = 5)
    {
        New("Xuanguan", save);
        if (level >= 10 && level < 20) Do("click fanye next");
        Do("click guanqia " + level, "wait " + wait);
    }

    // A level with these cards chosen from the pool, started (gameState 2).
    public static void Battle(int level, GameData save = null, params int[] cards)
    {
        Level(level, save);
        foreach (int c in cards) Do("click Card " + c);
        Do("click SeedChooser_Button", "wait 6");
    }

    // A zombie of that type on a lane at x, as a wave places it.
    public static Zombie Spawn(int type, int lane, float x)
    {
        GameObject z = UnityEngine.Object.Instantiate(Scenes.Zombies[type], Vector3.zero, Quaternion.identity);
        Zombie zombie = z.GetComponent<Zombie>();
        zombie.SetLine(lane);
        z.transform.position = new Vector3(x, new[] { 2.22f, 0.5f, -1.4f, -2.9f, -4.7f }[lane], 0);
        return zombie;
    }
}
