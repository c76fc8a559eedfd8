/*
 * Exercises the main menu, level select and settings through the Game helper. Each test begins
 * with Game.New, which resets the host and gives a new save folder. It then drives the scene with
 * text commands, or with Host.Press and Host.Step, and asserts on the save file, the statics on
 * First and FirstXuanguan, screen and camera state, mixer values or scene objects. The assembly
 * attribute in the helper turns off parallel test runs, so static fields such as First.gameState
 * can be set directly before a click. The small readers below fetch TMP labels and the sprite
 * material whose shader properties carry the flash and tint.
 */
using System.IO;
using System.Linq;
using GameStart;
using TMPro;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.Rendering;
using UnityEngine.UI;
using Xunit;

public class MenuTests
{
    static string Text(string name) => Game.Get<TMP_Text>(name).text;
    /// <summary>
    /// Reads the label under the level button's Challenge_Window child; a hidden level makes
    /// Game.Find return null and this throws.
    /// </summary>
    static string Label(string level) => Game.Find(level).transform.Find("Challenge_Window/Text (TMP)").GetComponent<TMP_Text>().text;
    /// <summary>
    /// Skips any renderer named Circle and returns the shared material of the first other child
    /// sprite; First throws if there is none.
    /// </summary>
    static Material Mat(Component c) => c.GetComponentsInChildren<SpriteRenderer>().First(s => s.name != "Circle").sharedMaterial;
    /// <summary>
    /// Shader property IDs are looked up once and reused by every material read below.
    /// </summary>
    static readonly int Intensity = Shader.PropertyToID("_Intensity"), Tint = Shader.PropertyToID("_Color");

    // ---- The save start

    [Fact]
    public void MainMenuWritesTheDefaultSaveWhenNoneExists()
    {
        // No save is passed and the scene is the main menu, so Game.New writes no file and the
        // menu itself must create one.
        Game.New("Zhucaidan");
        GameData s = Game.Save;
        Assert.Equal(new[] { 0, 1, 5 }, s.scores);
        Assert.Equal((0, 0, 0, false, false, 1280, 720, 1f, 1f),
            (s.Maoxian, s.wujinceng, s.Difficulty, s.pingban, s.quanping, s.heng, s.shu, s.music, s.sf));
        Assert.Equal(new[] { 0 }, s.CustomZombieList);
        Assert.Equal(new[] { 1, 1, 2 }, s.CustomSpawnNumber);
    }

    [Fact]
    public void MainMenuLeavesAnExistingSaveAsItIs()
    {
        // Every field differs from the defaults, so any rewrite by the menu would change the
        // serialized text.
        var mine = new GameData { scores = new[] { 0, 1, 5, 7 }, Maoxian = 6, wujinceng = 3, Difficulty = 2, pingban = true,
            heng = 1920, shu = 1080, music = 0.5f, sf = 0.25f, CustomZombieList = new[] { 4 }, CustomSpawnNumber = new[] { 3 } };
        Game.New("Zhucaidan", mine);
        // The short wait lets the menu run its start-up before the file is compared.
        Game.Do("wait 0.1");
        Assert.Equal(JsonUtility.ToJson(mine), File.ReadAllText(Game.SavePath));
    }

    // ---- Main-menu buttons

    [Fact]
    public void MainMenuButtonSwapsSpriteOnHoverAndKeepsAnOtherIdForTheLevelSelect()
    {
        Game.New("Zhucaidan");
        // Hovering 101 shows the jinle sprite, and hovering another button (10) puts meijin back
        // on 101.
        SpriteRenderer sr = Game.Get<SpriteRenderer>("kaishimaoxian 101");
        Game.Do("hover kaishimaoxian 101");
        Assert.Equal("jinle", sr.sprite.name);
        Game.Do("hover kaishimaoxian 10");
        Assert.Equal("meijin", sr.sprite.name);
        Host.Press(Game.Find("kaishimaoxian 101"));
        // One step after the press is enough for the scene switch and the stored page id to show.
        Host.Step();
        Assert.Equal(("Xuanguan", 101), (Game.Scene, FirstXuanguan.yemian));
    }

    /// <summary>
    /// Ids 10 to 12 open a fixed scene each and leave FirstXuanguan.yemian at 0.
    /// </summary>
    [Theory]
    [InlineData(10, "Zhucaidan")]
    [InlineData(11, "Xuanguan 1")]
    [InlineData(12, "Xuanguan")]
    public void FixedMainMenuIdsOpenTheirSceneWithoutADirectStart(int id, string scene)
    {
        Game.New("Zhucaidan");
        GameObject before = Game.Find("cundangStart");
        Host.Press(Game.Find("kaishimaoxian " + id));
        Host.Step();
        Assert.Equal((scene, 0), (Game.Scene, FirstXuanguan.yemian));
        // A destroyed Unity object compares equal to null through UnityEngine.Object's ==, so this
        // passes once the old scene's cundangStart is gone, where Assert.Null would not.
        Assert.True(before == null);
    }

    // ---- Direct start

    [Fact]
    public void DirectStartOpensItsLevelOnceThenTheLevelSelectShowsAsUsual()
    {
        Game.New("Zhucaidan");
        // Id 100 is a direct start: it goes straight to SampleScene with level 100 and teshuState
        // 1.
        Game.Do("click kaishimaoxian 100", "wait 0.1");
        Assert.Equal(("SampleScene", 100, 1), (Game.Scene, First.guanqiaxuhao, First.teshuState));
        // After the level has run, anniu 0 and then anniu 2 leave it, and this time the normal
        // level select opens rather than the level again.
        Game.Do("wait 10", "click anniu 0", "wait 0.1", "click anniu 2", "wait 0.5");
        Assert.Equal("Xuanguan", Game.Scene);
    }

    // ---- Level select

    [Fact]
    public void LevelSelectHidesLockedLevelsLabelsTheRestAndAClickSetsTheLevel()
    {
        // Maoxian 18 unlocks levels up to 18, and wujinceng 4 is the floor shown on level 18's
        // label.
        Game.New("Xuanguan", new GameData { Maoxian = 18, wujinceng = 4 });
        Assert.Equal("第1关", Label("guanqia 0"));
        Assert.Equal("随机植物", Label("guanqia 100"));
        Assert.Equal("锤子舞会", Label("guanqia 101"));
        Game.Do("click fanye next");
        Assert.Equal("无穷：4", Label("guanqia 18"));
        // Level 19 is beyond Maoxian, so no object by that name is found.
        Assert.Null(Game.Find("guanqia 19"));
        (First.gameState, First.nowGezi, First.teshuState) = (2, 3, 3);
        Game.Do("click guanqia 17");
        Assert.Equal("SampleScene", Game.Scene);
        // Level 17 sets background 2 and zeroes teshuState, gameState and nowGezi.
        Assert.Equal((17, 2, 0, 0, 0), (First.guanqiaxuhao, First.BG, First.teshuState, First.gameState, First.nowGezi));
        Assert.Equal(new[] { 0, 3, 5, 8, 9, 10, 12 }, First.chuguaiZombies);
        Assert.Equal(25, First.zombieChuguai.Length);
    }

    [Fact]
    public void CustomLevelTakesItsZombieTypesAndWavesFromTheSave()
    {
        // Maoxian 30 unlocks the custom level, and the arrays differ from the defaults so the copy
        // from the save is visible.
        Game.New("Xuanguan", new GameData { Maoxian = 30, CustomZombieList = new[] { 4, 9 }, CustomSpawnNumber = new[] { 2, 5, 7, 3 } });
        // Preset to 2 so the level's background 0 is seen to replace it.
        First.BG = 2;
        Game.Do("click guanqia 30");
        Assert.Equal(0, First.BG);
        Assert.Equal(new[] { 4, 9 }, First.chuguaiZombies);
        Assert.Equal(new[] { 2, 5, 7, 3 }, First.zombieChuguai);
    }

    // Level 18 by floor: a fixed pool (floors 0 and 1) or slots 1..drawn picked at random (0-12), and what each wave gains.
    [Theory]
    [InlineData(0, 0, "0,0,0,0,1,1,1", 0)]
    [InlineData(1, 0, "0,0,1,1,2,2,2", 0)]
    [InlineData(3, 3, null, 0)]
    [InlineData(8, 5, null, 1)]
    [InlineData(20, 6, null, 11)]
    public void EndlessLevelBuildsItsZombiePoolAndWavesFromTheFloor(int floor, int drawn, string pool, int extra)
    {
        Game.New("Xuanguan", new GameData { Maoxian = 18, wujinceng = floor });
        Game.Do("click fanye next");
        // Seeding after the page click and before the level click makes the random pool the same
        // on each run.
        Random.InitState(1);
        Game.Do("click guanqia 18");
        int[] types = First.chuguaiZombies;
        if (pool != null)
        {
            // Floors 0 and 1 use a fixed pool and always background 0.
            Assert.Equal(pool.Split(',').Select(int.Parse), types);
            Assert.Equal(0, First.BG);
        }
        else
        {
            // Other floors keep seven slots: slot 0 is type 0, slots 1 to drawn are random types 0
            // to 12, and the rest stay 0; e.g. floor 8 draws five.
            Assert.Equal(7, types.Length);
            Assert.All(types, t => Assert.InRange(t, 0, 12));
            Assert.Equal(0, types[0]);
            Assert.NotEqual(0, types[drawn]); // with seed 1 the last drawn slot is not 0
            Assert.All(types.Skip(drawn + 1), t => Assert.Equal(0, t));
            Assert.InRange(First.BG, 0, 2);
        }
        // Base counts for the 20 waves; each gains extra, e.g. floor 8 adds 1 so the waves run 2
        // to 49.
        int[] waves = { 1, 1, 1, 2, 3, 3, 4, 4, 6, 8, 8, 8, 12, 12, 12, 16, 18, 20, 24, 48 };
        Assert.Equal(waves.Select(n => n + extra), First.zombieChuguai);
    }

    // ---- Settings

    [Theory]
    [InlineData(11, 1, "简单")]
    [InlineData(12, 0, "正常")]
    [InlineData(13, 2, "困难")]
    public void DifficultyButtonSavesItsLevelAndTheReloadedMenuShowsIt(int id, int level, string label)
    {
        // Starting at (level + 1) % 3 means the button must change the value; e.g. id 13 targets 2
        // from a start of 0.
        Game.New("Zhucaidan", new GameData { Difficulty = (level + 1) % 3 });
        // Opening the settings, choosing, and clicking anniu 21 again comes before the label is
        // read.
        Game.Do("click anniu 21", "click anniu " + id, "click anniu 21");
        Assert.Equal(level, Game.Save.Difficulty);
        Assert.Equal(label, Text("nanduxianshi"));
    }

    [Fact]
    public void DifficultyToggleCyclesZeroTwoOneZero()
    {
        Game.New("Zhucaidan");
        // Each press of anniu 31 steps the difficulty 0 to 2 to 1 and back to 0, saving and
        // relabelling each time.
        Game.Do("click anniu 21");
        foreach (var (level, label) in new[] { (2, "困难"), (1, "简单"), (0, "正常") })
        {
            Game.Do("click anniu 31");
            Assert.Equal(level, Game.Save.Difficulty);
            Assert.Equal(label, Text("nanduxianshi1"));
        }
    }

    [Fact]
    public void FullscreenButtonTogglesTheModeAndKeepsTheResolution()
    {
        // The saved 1920x1080 must survive both toggles while only the fullscreen flag flips.
        Game.New("Zhucaidan", new GameData { heng = 1920, shu = 1080 });
        Game.Do("click anniu 21");
        foreach (var (full, label) in new[] { (true, "1920*1080，全屏"), (false, "1920*1080，窗口") })
        {
            Game.Do("click anniu 23");
            Assert.Equal(full, Game.Save.quanping);
            Assert.Equal((1920, 1080, full), (Screen.width, Screen.height, Screen.fullScreen));
            Assert.Equal(label, Text("fenbianlv"));
        }
    }

    [Fact]
    public void ResolutionButtonCyclesThreeSizesKeepingFullscreen()
    {
        Game.New("Zhucaidan", new GameData { quanping = true });
        Game.Do("click anniu 21");
        // Three presses cycle the size and end back at 1280x720, with fullscreen kept on each
        // time.
        foreach (var (w, h) in new[] { (1920, 1080), (2560, 1440), (1280, 720) })
        {
            Game.Do("click anniu 24");
            Assert.Equal((w, h), (Game.Save.heng, Game.Save.shu));
            Assert.Equal((w, h, true), (Screen.width, Screen.height, Screen.fullScreen));
            Assert.Equal(w + "*" + h + "，全屏", Text("fenbianlv"));
        }
    }

    [Fact]
    public void LayoutButtonTogglesPingbanAndTheMenuCameraZoom()
    {
        Game.New("Zhucaidan");
        Camera cam = Game.Get<Camera>("Main Camera");
        Game.Do("click anniu 21");
        foreach (var (on, label, size, y) in new[] { (true, "开启", 6.8f, 2.04f), (false, "关闭", 5f, 0f) })
        {
            // The short wait lets the camera take its new size and height before they are checked.
            Game.Do("click anniu 25", "wait 0.05");
            Assert.Equal(on, Game.Save.pingban);
            Assert.Equal(label, Text("nanduxianshi2"));
            // Pingban on gives size 6.8 at y 2.04; off restores 5 at y 0.
            Assert.Equal((size, y), (cam.orthographicSize, cam.transform.position.y));
        }
    }

    [Fact]
    public void VolumeSlidersApplyTheSavedLevelsAndSaveNewOnesAsDecibels()
    {
        Game.New("Zhucaidan", new GameData { music = 0.1f, sf = 0.5f });
        AudioMixer mixer = Game.Get<AudioManager>("AudioManager").masterMixer;
        // The non-short-circuit & runs both GetFloat calls, so both out values are assigned before
        // use.
        Assert.True(mixer.GetFloat("MusicVolume", out float music) & mixer.GetFloat("SFXVolume", out float sfx));
        // The saved linear levels appear as 20·log10(v) decibels: 0.1 gives -20 and 0.5 gives
        // -6.02.
        Assert.Equal(-20.0, music, 2);
        Assert.Equal(-6.02, sfx, 2);
        Game.Do("click anniu 21");
        Slider musicSlider = Game.Get<Slider>("musicSlider"), sfxSlider = Game.Get<Slider>("sfxSlider");
        // The sliders open at the saved linear values, not at the decibel ones.
        Assert.Equal((0.1f, 0.5f), (musicSlider.value, sfxSlider.value));
        Game.Do("slide musicSlider 1", "slide sfxSlider 0"); // near zero is clamped to -80 dB
        mixer.GetFloat("MusicVolume", out music);
        mixer.GetFloat("SFXVolume", out sfx);
        // Slider 1 gives 20·log10(1) = 0 dB, and slider 0 is clamped to -80 dB.
        Assert.Equal((0f, -80f), (music, sfx));
        // The save keeps the linear slider values.
        Assert.Equal((1f, 0f), (Game.Save.music, Game.Save.sf));
    }

    // ---- Small parts

    [Fact]
    public void MainMenuButtonPlaysItsSoundOnEachHover()
    {
        Game.New("Zhucaidan");
        AudioSource sound = Game.Get<AudioSource>("kaishimaoxian 12");
        Game.Do("hover kaishimaoxian 12", "wait 0.2");
        // played lists each play of this source, so one hover gives exactly one entry.
        Assert.Single(sound.played);
        // Hovering another button and then back plays the sound again.
        Game.Do("hover kaishimaoxian 11", "hover kaishimaoxian 12");
        Assert.Equal(2, sound.played.Count);
    }

    [Fact]
    public void WindowsButtonsShowOnlyOnTheWindowsPlayer()
    {
        Game.New("Zhucaidan");
        Transform w = Game.Find("WinAnIos").transform;
        // The expected visibility follows the platform the tests run on: win buttons on Windows, a
        // buttons elsewhere.
        bool windows = Application.platform == RuntimePlatform.WindowsPlayer;
        foreach (string n in new[] { "win1", "win2", "win3", "win4" }) Assert.Equal(windows, w.Find(n).gameObject.activeSelf);
        foreach (string n in new[] { "a1", "a2", "a3" }) Assert.Equal(!windows, w.Find(n).gameObject.activeSelf);
    }

    [Fact]
    public void PlantPreviewIsFadedOnTopAndAPlantSortsByItsCellAndFlashesUnderTheShovel()
    {
        Game.Battle(0, null, 0);
        // The chosen card is picked up and hovering a cell shows its preview, tagged PlatingCard.
        Game.Do("click Card 0", "hover gezi 3 2");
        GameObject preview = GameObject.FindGameObjectWithTag("PlatingCard");
        // The preview is drawn with 0.55 alpha at sorting order 1000.
        Assert.Equal(new Color(1, 1, 1, 0.55f), Mat(preview.transform).GetColor(Tint));
        Assert.Equal(1000, preview.GetComponent<SortingGroup>().sortingOrder);
        Game.Do("click gezi 3 2");
        GameObject plant = GameObject.FindGameObjectWithTag("LivePlant");
        // Order is the second cell number times 200 plus the first plus 10: cell 3 2 gives 413.
        Assert.Equal(2 * 200 + 3 + 10, plant.GetComponent<SortingGroup>().sortingOrder);
        // With the shovel over the plant's cell the flash is at full intensity.
        Game.Do("click ShovelBank", "hover gezi 3 2", "wait 0.1");
        Assert.Equal(1f, Mat(plant.transform).GetFloat(Intensity), 2);
        // Moving off fades the flash: partway after 0.15 s and at 0 after a further 0.2 s.
        Game.Do("hover gezi 5 2", "wait 0.15");
        Assert.InRange(Mat(plant.transform).GetFloat(Intensity), 0.1f, 0.9f);
        Game.Do("wait 0.2");
        Assert.Equal(0f, Mat(plant.transform).GetFloat(Intensity));
    }

    [Fact]
    public void HitFlashesOnlyTheHitZombieAndFreezeTintsIt()
    {
        Game.Battle(0);
        // Two zombies of type 0 at x 8, on lanes 2 and 3.
        Zombie hit = Game.Spawn(0, 2, 8), other = Game.Spawn(0, 3, 8);
        Game.Do("wait 0.1");
        // Damage flashes only the hit zombie, and the flash is back to 0 after 0.35 s.
        hit.TakeDamage(20, 0);
        Game.Do("wait 0.05");
        Assert.InRange(Mat(hit).GetFloat(Intensity), 0.1f, 1f);
        Assert.Equal(0f, Mat(other).GetFloat(Intensity));
        Game.Do("wait 0.3");
        Assert.Equal(0f, Mat(hit).GetFloat(Intensity));
        // A positive iceTime tints the zombie (0, 0.5, 1, 1) while the other stays white.
        hit.iceTime = 2;
        Game.Do("wait 0.1");
        Assert.Equal(new Color(0, 0.5f, 1, 1), Mat(hit).GetColor(Tint));
        Assert.Equal(Color.white, Mat(other).GetColor(Tint));
    }

    [Fact]
    public void SortingOrderSetShiftsEveryChildSprite()
    {
        Game.New("Zhucaidan");
        // The component sits on the root, with a child a and a grandchild b, so nested sprites are
        // covered.
        GameObject root = Scenes.Obj("parts"), child = Scenes.Obj("a", root);
        var set = Scenes.Add<SpriteRendererSortingOrderSet>(root);
        SpriteRenderer a = Scenes.Add<SpriteRenderer>(child), b = Scenes.Add<SpriteRenderer>(Scenes.Obj("b", child));
        (a.sortingOrder, b.sortingOrder) = (3, -2);
        set.Set();
        // Set adds 10 to each renderer's order: 3 becomes 13 and -2 becomes 8.
        Assert.Equal((13, 8), (a.sortingOrder, b.sortingOrder));
    }
}
