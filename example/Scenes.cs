// The scenes of the host example: a builder for every scene that the scripts open, and Register, which hands them to the host.
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.UI;

public static partial class Scenes
{
    // Registers every scene builder and every Resources asset; builds the prefabs they share.
    public static void Register()
    {
        BuildPrefabs();
        RegisterAssets();
        Host.RegisterScene("Zhucaidan", Zhucaidan);
        foreach (string name in new[] { "Xuanguan", "Xuanguan 1", "Xuanguan 2" }) Host.RegisterScene(name, Xuanguan);
        Host.RegisterScene("SampleScene", SampleScene);
        Host.RegisterScene("Xuanguan 5", Xuanguan5);
    }

    static GameObject MainCamera(float x = 0)
    {
        var g = Obj("Main Camera", null, x, 0, -10);
        g.tag = "MainCamera";
        Add<Camera>(g);
        return g;
    }

    // A button with its label (the anniuClick text); its own sprite stands for every anYj image.
    static anniuClick Anniu(int id, GameObject parent, float x, float y, string label, bool active = true)
    {
        var a = Add<anniuClick>(Obj("anniu " + id, parent, x, y, 0, active));
        Sr(a.gameObject);
        Add<AudioSource>(a.gameObject);
        a.anniuId = id;
        a.text = Add<TextMeshProUGUI>(a.gameObject);
        a.text.text = label;
        a.anYj1 = a.anYj2 = a.anYj3 = a.anYj4 = a.anYj5 = a.anYj6 = a.gameObject;
        for (int i = 1; i <= 6; i++) Field(a, "sp" + i, Art("anniu " + id + " sp" + i));
        return a;
    }

    static T Label<T>(string name, GameObject parent, float x, float y) where T : MonoBehaviour
    {
        TMP_Text t = Tmp(name, parent, "", x, y);
        T s = Add<T>(t.gameObject);
        Field(s, "text", t);
        return s;
    }

    // A main-menu button (kaishimaoxian): 10 to the main menu, 11 and 12 to the level select, any other ID starts that level.
    static void Kaishimaoxian(int id, float x, float y)
    {
        var b = Obj("kaishimaoxian " + id, null, x, y);
        Sr(b);
        Add<AudioSource>(b);
        Add<MouseJingGuo>(b);
        var k = Add<kaishimaoxian>(b);
        k.ID = id;
        k.meijin = Art("meijin");
        k.jinle = Art("jinle");
    }

    // ---- "Zhucaidan": the main menu
    static void Zhucaidan()
    {
        Add<GameStart.cundangStart>(Obj("cundangStart"));
        Add<suo169>(MainCamera());
        int[] ids = { 10, 11, 12, 100, 101 };
        for (int i = 0; i < ids.Length; i++) Kaishimaoxian(ids[i], 3, 2.5f - 1.2f * i);
        var caidan = Obj("caidan", null, 0, 0, 0, false);
        Anniu(21, null, 7, 4, "选项").caidan = caidan;
        Anniu(22, caidan, 3, -3, "关闭").caidan = caidan;
        string[] settings = { "简单", "正常", "困难" };
        for (int i = 0; i < 3; i++) Anniu(11 + i, caidan, -3 + 2 * i, 2, settings[i]);
        Anniu(23, caidan, -3, 1, "全屏");
        Anniu(24, caidan, -3, 0, "分辨率");
        Anniu(25, caidan, -3, -1, "平板模式");
        Anniu(31, caidan, -3, -2, "难度");
        Label<nanduxianshi>("nanduxianshi", caidan, 1, 2.6f);
        Label<nanduxianshi1>("nanduxianshi1", caidan, 1, -2);
        Label<nanduxianshi2>("nanduxianshi2", caidan, 1, -1);
        Label<fenbianlv>("fenbianlv", caidan, 1, 0);
        var audio = Add<AudioManager>(Obj("AudioManager"));
        audio.masterMixer = new AudioMixer { name = "Master" };
        audio.musicSlider = Add<Slider>(Obj("musicSlider", caidan, 0, 3.5f));
        audio.sfxSlider = Add<Slider>(Obj("sfxSlider", caidan, 0, 3));
        var w = Add<WinAnIos>(Obj("WinAnIos"));
        foreach (string f in new[] { "win1", "win2", "win3", "win4" }) Field(w, f, Obj(f, w.gameObject, 0, 0, 0, false));
        foreach (string f in new[] { "a1", "a2", "a3", "test" }) Field(w, f, Obj(f, w.gameObject));
    }

    // ---- "Xuanguan", "Xuanguan 1", "Xuanguan 2": level select (pages of story levels, then the minigames)
    static void Xuanguan()
    {
        Add<suo169>(MainCamera());
        Kaishimaoxian(10, -7, 4);
        var page1 = Obj("page 1");
        var page2 = Obj("page 2", null, 0, 0, 0, false);
        for (int id = 0; id < 20; id++) Level(id, id < 10 ? page1 : page2, -6 + 3 * (id % 5), 2 - 2.5f * (id % 10 / 5));
        var next = Add<fanye>(Obj("fanye next", page1, 6, -3));
        next.mine = page1;
        next.click = page2;
        var prev = Add<fanye>(Obj("fanye prev", page2, -6, -3));
        prev.mine = page2;
        prev.click = page1;
        var xiaoyouxi = Obj("xiaoyouxi", null, 0, -4);
        Level(30, xiaoyouxi, -3, 0);
        Level(100, xiaoyouxi, 0, 0);
        Level(101, xiaoyouxi, 3, 0);
        Anniu(99, null, 7, 4, "跳过");
        Add<FirstXuanguan>(Obj("FirstXuanguan"));
    }

    static void Level(int id, GameObject parent, float x, float y)
    {
        var g = Obj("guanqia " + id, parent, x, y);
        Sr(g);
        Add<guanqiaClick>(g).guanqiaxuhao = id;
        Tmp("Text (TMP)", Obj("Challenge_Window", g), "");
    }

    // ---- "Xuanguan 5": the drawn card, revealed
    static void Xuanguan5()
    {
        MainCamera();
        var j = Add<jicheng>(Obj("jicheng"));
        j.baimu = Obj("baimu");
        Sr(j.baimu);
        j.text1 = Tmp("text1", null, "", 0, -1.5f);
        j.text2 = Tmp("text2", null, "", 0, -2.5f);
        j.cardlist = Cards;
        Kaishimaoxian(12, 7, -4);
    }

    // Lane y of the cells: each plant (cell y + 0.233) stands at the height of its lane's mower.
    static readonly float[] CellY = { 2.433f, 0.597f, -1.123f, -2.693f, -4.573f };

    // ---- "SampleScene": the battle
    static void SampleScene()
    {
        var cam = MainCamera(0.3209f);
        Add<AudioSource>(cam);
        var first = Add<First>(cam);
        for (int y = 0; y < 5; y++)
            for (int x = 0; x < 9; x++)
            {
                var c = Obj("gezi " + x + " " + y, null, -4.1f + 1.4f * x, CellY[y]);
                c.tag = "gezi";
                Add<AudioSource>(c);
                var g = Add<gezi>(c);
                g.geziX = x;
                g.geziY = y;
                g.Line = y;
            }

        // The tray, the chooser and its start button ride on the camera (their tweens move them in its local space).
        var kacao = Obj("kacao", cam, -3.07f, 6.5f, 9.83f);
        for (int i = 0; i < 10; i++) Obj("选卡格 (" + i + ")", kacao, 0.75f * i);
        var xuanka = Obj("xuanka", cam, -4.91f, -12, 9.83f);
        for (int i = 0; i < 42; i++) Obj(i.ToString(), xuanka, 0.75f * (i % 8), -1.05f * (i / 8));
        Add<guanqiaStart>(Obj("CanvasCard", null, -3, -8)).cards = Cards;
        var start = Obj("SeedChooser_Button", cam, 0.57f, -12, 9.83f);
        Sr(start);
        Add<AudioSource>(start);
        Sr(Obj("SeedChooser_Button_Glow", start), 0);

        // Sun counter, progress bar with its flags, wave label, banners, sounds.
        first.SunText = Tmp("SunText", null, "", -4.92f, 3.6f);
        var bar = Obj("jindutiao", null, 5.5f, -7);
        first.jindutiao = Obj("jindutiao tiao", bar);
        Sr(first.jindutiao);
        foreach (int w in new[] { 10, 20, 30 }) Add<jindutiao>(Obj("qizi " + w, bar, 0.72f - 0.072f * w, -0.1f)).wellen = w;
        Label<bociText>("bociText", null, 3.5f, -4.6f);
        var trophy = Obj("trophy_hi_res", null, 12, -0.32f);
        Sr(trophy, 0);
        Add<Animator>(trophy);
        var wins = Add<Wins>(trophy);
        wins.baimu = Obj("baimu", null, 0, 13);
        Sr(wins.baimu);
        Sr(Obj("FinalWave"), 0);
        Add<AudioSource>(Obj("yinxiao"));
        Add<AudioSource>(Obj("ausioPlayer"));
        first.gm3 = Obj("gm3", null, -8, -3);
        Add<Animator>(first.gm3);
        Add<Animator>(Obj("head", Obj("tou", first.gm3)));
        first.nowBG = Obj("background", null, 0, 0, 1);
        Sr(first.nowBG);
        first.bgg = new[] { Art("bg 0"), Art("bg 1"), Art("bg 2") };
        first.plantId = Plants;
        first.zombies = Zombies;

        // Menu and speed buttons (shown at round start), the debug buttons, the pause menu.
        var speed = Anniu(4, null, 6.5f, -4.5f, "点击加速", false);
        var menu = Anniu(0, null, 8, -4.5f, "菜单", false);
        menu.text2 = speed.text;
        first.anniuGroup = new[] { Anniu(5, null, -7, 1, "冷却").gameObject, Anniu(6, null, -7, 0, "阳光").gameObject,
                                   Anniu(7, null, -7, -1, "秒杀").gameObject };
        var caidan = Obj("CaidanCanvas", null, 0.82f, 999);
        Anniu(1, caidan, 0, 1.5f, "继续游戏").text2 = speed.text;
        Anniu(2, caidan, 0, 0.5f, "返回选关");
        Anniu(3, caidan, 0, -0.5f, "重新开始");
        Anniu(8, caidan, 0, -1.5f, "Debug ： 关");
        Anniu(17, caidan, 0, -2.5f, "下一张地图").text2 = speed.text;
        var almanac = Obj("Almanac_PlantCard", null, -30);
        Tmp("aaaaa", almanac, "", 0, 0.5f);
        Tmp("bbbbb", almanac, "", 0, -0.5f);
        var lose = Add<shibai>(Obj("shibai"));
        lose.g0 = Tmp("shibaiPanel", null, "僵尸吃掉了你的脑子！", 0, 0, false).gameObject;
        lose.g1 = menu.gameObject;
        lose.g2 = speed.gameObject;
        var hammer = Obj("Chuizi");
        Add<Animator>(hammer);
        Add<AudioSource>(hammer);
        Add<Chuizi>(hammer);

        // Shovel bank and shovel, both hidden until the round starts.
        var bank = Obj("ShovelBank", null, 6.66f, 4.045f);
        Sr(bank, 0);
        Add<AudioSource>(bank);
        Add<ShovelBank>(bank);
        var shovel = Obj("Shovel", null, 6.66f, 4.045f);
        Field(Add<Shovel>(shovel), "sr", Sr(shovel, 0));

        var title = Tmp("textG", null, "", 0, 3, false);
        var s = Add<seedChooseBottom>(start);
        s.xiaotuiche = Mower;
        s.vanishEffect = Effect;
        s.anniu1 = menu.gameObject;
        s.anniu2 = speed.gameObject;
        s.ready1 = ready[0];
        s.ready2 = ready[1];
        s.ready3 = ready[2];
        s.xuanka = xuanka;
        s.xuanka2 = kacao;
        s.au = Clip("music 0");
        s.au1 = Clip("music 1");
        s.au2 = Clip("music 2");
        s.au3 = Clip("music special");
        s.chanzi1 = bank;
        s.chanzi2 = shovel;
        s.jindutiao = bar;
        s.textG = title.gameObject;
        s.text = title;
        s.zimu = Obj("zimu", null, 0, -3, 0, false);

        first.kacao = kacao;
        first.xuanka = xuanka;
        first.xuankaanniu = start;
        for (int i = 1; i <= 10; i++) Field(first, "ziwuti" + i, i == 7 ? bank : i == 8 ? shovel : Obj("ziwuti" + i));
    }
}
