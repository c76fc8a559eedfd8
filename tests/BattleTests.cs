/*
 * xUnit facts that play the game through the Game harness: each loads a scene or level, drives it
 * with scripted input lines passed to Do ("click", "hover", "mouse", "rclick", "key", "drag",
 * "wait" with seconds), then checks scene state found by name, by tag or through static flags such
 * as CardClick.isPlanting and ShovelBank.chanziNaqi. The static helpers at the top wrap those
 * lookups, so each fact reads as a script followed by asserts. Many waits are chosen to land just
 * before or just after a scheduled event, so changing one can move a check across that event.
 */
using System.Linq;
using GameStart;
using TMPro;
using UnityEngine;
using UnityEngine.Rendering;
using Xunit;

public class BattleTests
{
    /// <summary>
    /// Owned card ids go into scores in the order given; the pool fact below shows that this order,
    /// not the id, decides a card's pool slot.
    /// </summary>
    static GameData Save(int maoxian, params int[] owned) => new GameData { Maoxian = maoxian, scores = owned };
    static void Do(params string[] c) => Game.Do(c);
    /// <summary>
    /// Reads and writes Game.First.Sun directly, so a fact can fake a short or full bank without
    /// waiting for drops.
    /// </summary>
    static int Sun { get => Game.First.Sun; set => Game.First.Sun = value; }
    static GameObject[] Tagged(string tag) => GameObject.FindGameObjectsWithTag(tag);
    /// <summary>
    /// Only objects tagged LivePlant or Zombie and active in the hierarchy are listed, each mapped
    /// to its script.
    /// </summary>
    static Planting[] Plants => Tagged("LivePlant").Select(g => g.GetComponent<Planting>()).ToArray();
    static Zombie[] Zombies => Tagged("Zombie").Select(g => g.GetComponent<Zombie>()).ToArray();
    static Vector3 Pos(string name) => Game.Find(name).transform.position;
    static Vector3 Local(string name) => Game.Find(name).transform.localPosition;
    /// <summary>
    /// Name of the card's parent: a pool slot such as "0" while in the pool, a tray slot such as
    /// "选卡格 (0)" once chosen.
    /// </summary>
    static string Parent(string card) => Game.Find(card).transform.parent.name;
    static string Text(string name) => Game.Get<TMP_Text>(name).text;
    static float Alpha(string name) => Game.Get<SpriteRenderer>(name).color.a;
    /// <summary>
    /// Alpha of the first child under the card's CoolDown object; the facts read 0.7 as dimmed and
    /// 0 as ready.
    /// </summary>
    static float Dim(string card) => Game.Find(card).transform.Find("CoolDown").GetChild(0).GetComponent<SpriteRenderer>().color.a;
    static Material Look(GameObject plant) => plant.transform.Find("body").GetComponent<SpriteRenderer>().sharedMaterial;
    /// <summary>
    /// Name of the last entry in the named AudioSource's played list, used to check which sound or
    /// music started last.
    /// </summary>
    static string LastPlayed(string name) => Game.Get<AudioSource>(name).played.Last().name;
    /// <summary>
    /// Zeroes every found card's remaining cooldown so the next click on the same card is not
    /// refused.
    /// </summary>
    static void Cool() { foreach (var c in Object.FindObjectsOfType<Cardproperties>()) c.nowcoolDown = 0; }
    /// <summary>
    /// Battle on level 0 with no save and card 0 chosen; the facts show it opens with 250 sun and a
    /// one-zombie first wave around 12 s.
    /// </summary>
    static void Level0() => Game.Battle(0, null, 0);

    // Special levels start by themselves: 1.2 + 2.7 + 1 + 4.9 s.
    static void Special(int level) => Game.Level(level, Save(level), 10);
    /// <summary>
    /// The same ids serve both as owned cards in the save and as the chosen cards.
    /// </summary>
    static void Battle2(int level, params int[] cards) => Game.Battle(level, Save(level, cards), cards);

    [Fact]
    public void PoolHoldsACardPerOwnedIdInSaveOrder()
    {
        // Ids 7, 3, 12 land in pool slots 0, 1, 2: save order, not id order.
        Game.Level(0, Save(0, 7, 3, 12), 1);
        Assert.Equal(new[] { "0", "1", "2" }, new[] { "Card 7", "Card 3", "Card 12" }.Select(Parent));
        Assert.Equal(3, Object.FindObjectsOfType<CardClick>().Length);
    }

    [Fact]
    public void ChoosingMovesACardToTrayLeavingDimmedInertCopy()
    {
        Game.Level(0);
        // The 0.3 s wait lets the move end before the dimmed copy, named Card 1(Clone)(Clone), is
        // clicked; that click must change nothing, so nowGezi stays 1.
        Do("click Card 1", "wait 0.3", "click Card 1(Clone)(Clone)");
        Assert.Equal(("选卡格 (0)", "1", 1), (Parent("Card 1"), Parent("Card 1(Clone)(Clone)"), First.nowGezi));
        Assert.Equal(0.7f, Dim("Card 1(Clone)(Clone)"));
    }

    [Fact]
    public void AtMostTenCardsAreChosen()
    {
        // Eleven owned ids 0..10 are all clicked: ten fill tray slots 0..9, the eleventh stays in
        // its pool slot and gets no dimmed copy.
        Game.Level(0, Save(0, Enumerable.Range(0, 11).ToArray()));
        for (int i = 0; i <= 10; i++) Do("click Card " + i);
        Assert.Equal(("选卡格 (9)", "10", 10), (Parent("Card 9"), Parent("Card 10"), First.nowGezi));
        Assert.Null(Game.Find("Card 10(Clone)(Clone)"));
    }

    [Fact]
    public void UnchoosingSendsACardBackAndShiftsLaterOnesLeft()
    {
        Game.Level(0);
        // Unchoosing Card 0 shifts Card 1 and Card 5 from tray slots 1 and 2 down to 0 and 1,
        // removes its copy and takes nowGezi from 3 to 2; the waits let each move end.
        Do("click Card 0", "click Card 1", "click Card 5", "wait 0.3", "click Card 0", "wait 0.5");
        Assert.Equal(new[] { "0", "选卡格 (0)", "选卡格 (1)" }, new[] { "Card 0", "Card 1", "Card 5" }.Select(Parent));
        Assert.Equal((null, 2), (Game.Find("Card 0(Clone)(Clone)"), First.nowGezi));
    }

    [Fact]
    public void HoverShowsPlantAndTextsInAlmanac()
    {
        Game.Level(0);
        Do("hover Card 5");
        // Exactly one object tagged guanshang exists while hovering.
        var shown = Tagged("guanshang").Single();
        Assert.Equal((5, "Almanac_PlantCard"), (shown.GetComponent<Planting>().ID, shown.transform.parent.name));
        Assert.Equal(("植物 5", "植物 5 的说明"), (Text("aaaaa"), Text("bbbbb")));
    }

    [Fact]
    public void StartButtonStartsTheRound()
    {
        Game.Level(0);
        // The start button is clicked twice; ready1 is shown by 3.4 s and battle state 2 is
        // reached by 5 s.
        Do("click Card 0", "click SeedChooser_Button", "click SeedChooser_Button", "wait 3.4");
        Assert.NotNull(Game.Find("ready1"));
        Do("wait 1.6");
        Assert.Equal(2, First.gameState);
        // Camera x is compared to three decimals.
        Assert.Equal(0.3209f, Pos("Main Camera").x, 3);
        Assert.Equal((1f, "music 0", "抽卡冒险 第1关"), (Alpha("ShovelBank"), LastPlayed("Main Camera"), Text("textG")));
        Assert.Equal(new[] { 0, 1, 2, 3, 4 }, Object.FindObjectsOfType<xiaotuiche>().Select(m => m.line).OrderBy(l => l));
        Do("wait 11.5");
        // 16.5 s after the start clicks the jindutiao bar's local y has reached -4.98.
        Assert.Equal(-4.98f, Local("jindutiao").y, 3);
    }

    [Fact]
    public void LevelFourHidesAndLocksShovelPlaysSpecialMusic()
    {
        // Special already waits 10 s, so level 4 is in battle when checked; the hidden bank also
        // refuses the click.
        Special(4);
        Assert.Equal((2, 0f, "music special", "锤僵尸"), (First.gameState, Alpha("ShovelBank"), LastPlayed("Main Camera"), Text("textG")));
        Do("click ShovelBank");
        Assert.False(ShovelBank.chanziNaqi);
    }

    [Fact]
    public void OpeningSetsBackgroundSunWaitersSlidesChooserIn()
    {
        Game.Level(0);
        Assert.Equal(("bg 0", 250, 999f), (Game.Get<SpriteRenderer>("background").sprite.name, Sun, Pos("anniu 5").y));
        // Sorting order ascending matches height descending: waiting zombies lower on screen get
        // higher orders and draw in front.
        var waiting = Tagged("daijiZombie").OrderBy(z => z.GetComponent<SortingGroup>().sortingOrder).ToArray();
        Assert.Equal(7, waiting.Length);
        Assert.Equal(waiting.OrderByDescending(z => z.transform.position.y), waiting);
        // Vector asserts go through the approximate Vector3.Equals, so a difference under 1e-5
        // passes.
        Assert.Equal(new Vector3(-3.07f, 4.039755f, 9.828633f), Local("kacao"));
        Assert.Equal(new Vector3(-4.90849f, -0.93f, 9.828633f), Local("xuanka"));
    }

    [Fact]
    public void BackgroundTwoHasWaterLaneTwo50SunAndItsMusic()
    {
        // On level 15 (bg 2) the lane 2 cell gets PlantState 2 while the lane 1 cell stays 0.
        Battle2(15, 0);
        Assert.Equal(("bg 2", 50, "music 2"), (Game.Get<SpriteRenderer>("background").sprite.name, Sun, LastPlayed("Main Camera")));
        Assert.Equal((2, 0), (Game.Get<gezi>("gezi 0 2").PlantState, Game.Get<gezi>("gezi 0 1").PlantState));
    }

    [Fact]
    public void PingbanPlacesChooserAndIdleShovel()
    {
        // With pingban the chooser sits elsewhere and the dropped shovel rests at (7.03, 4.59)
        // instead of (6.66, 4.045).
        Game.Level(0, new GameData { pingban = true });
        Assert.Equal(new Vector3(-3.25f, 0.65f, 9.828633f), Local("xuanka"));
        Do("click Card 0", "click SeedChooser_Button", "wait 6", "click ShovelBank", "mouse 1 1", "rclick");
        Assert.Equal(new Vector3(7.03f, 4.59f, 0), Pos("Shovel"));
    }

    [Fact]
    public void SpecialLevelGetsFixedCardsAndSunStartsItself()
    {
        // Special level 101 starts with 100 sun and fills tray slots 0..7 with fixed plant ids in
        // this order.
        Special(101);
        Assert.Equal((2, 100), (First.gameState, Sun));
        Assert.Equal(new[] { 1, 1, 2, 2, 2, 30, 30, 23 },
            Enumerable.Range(0, 8).Select(i => GameObject.Find("选卡格 (" + i + ")").transform.GetChild(0).GetComponent<Cardproperties>().plantId));
    }

    [Fact]
    public void FirstWaveComesWithItsSoundAndDisplayFollows()
    {
        Level0();
        Assert.Equal(("0/10", "250"), (Text("bociText"), Text("SunText")));
        // The first zombie comes between 11.8 s and 12.1 s, and level 0's first wave is a single
        // zombie.
        Do("wait 11.8");
        Assert.Empty(Zombies);
        Do("wait 0.3");
        Assert.Single(Zombies);
        Assert.Equal(("1/10", "僵尸来了"), (Text("bociText"), LastPlayed("yinxiao")));
        Do("wait 5.2");
        // 5.2 s after the wave the progress bar's x scale is 0.1, to two decimals.
        Assert.Equal(0.1f, Game.Find("jindutiao tiao").transform.localScale.x, 2);
        // Forcing wellen to 10 raises flag qizi 10 to local y 0.071 within 1.1 s while qizi 20
        // stays at -0.1.
        Game.First.wellen = 10;
        Do("wait 1.1");
        Assert.Equal((0.071f, -0.1f), (Local("qizi 10").y, Local("qizi 20").y));
    }

    [Fact]
    public void SunFallsEvery8_9sOnBackgroundZeroButLevelNine()
    {
        Level0();
        // Timeline: 275 at 4.4 s (one 25 drop), still 275 at 12.4 s, 300 by 13.4 s, so the second
        // drop falls between 12.4 and 13.4 s.
        Do("wait 4.4");
        int first = Sun;
        Do("wait 8");
        int before = Sun;
        Do("wait 1");
        Assert.Equal((275, 275, 300), (first, before, Sun));
        // Six seconds in, level 10 holds 50 and special level 9 holds 0.
        Battle2(10, 0);
        Do("wait 6");
        int bg1 = Sun;
        Special(9);
        Do("wait 6");
        Assert.Equal((50, 0), (bg1, Sun));
    }

    [Fact]
    public void WaveUsesRandomTypesNeverSameLaneTwice()
    {
        Game.Battle(1, Save(1, 0), 0);
        // Sets the level's wave weights; with weight 40 in the first wave both ids 0 and 1 show up
        // by 12.5 s.
        First.zombieChuguai = new[] { 40, 1 };
        Do("wait 12.5");
        Assert.Equal(new[] { 0, 1 }, Zombies.Select(z => z.Id).Distinct().OrderBy(i => i));
        int[] lanes = Zombies.Select(z => z.line).ToArray();
        // Each zombie's lane differs from that of the next one in the order the tag search returns
        // them.
        Assert.All(lanes.Zip(lanes.Skip(1)), p => Assert.NotEqual(p.First, p.Second));
    }

    [Fact]
    public void WaveRedrawsATypeHeavierThanWeightLeft()
    {
        Game.Battle(1, Save(1, 0), 0);
        // Raising prefab 1's weight to 100, above the wave's 10, leaves only id 0; ten of them
        // fill the weight, one each.
        Scenes.Zombies[1].GetComponent<Zombie>().chuguaiquanzhong = 100;
        First.zombieChuguai = new[] { 10, 1 };
        Do("wait 12.5");
        Assert.Equal(Enumerable.Repeat(0, 10), Zombies.Select(z => z.Id));
    }

    [Fact]
    public void DifficultyTwoTriplesAWavesWeight()
    {
        // Difficulty 2 turns level 0's one-zombie first wave into three.
        Game.Battle(0, new GameData { Difficulty = 2 }, 0);
        Do("wait 12.5");
        Assert.Equal(3, Zombies.Length);
    }

    [Fact]
    public void NextWaveComesEarlyUnder43PercentHp()
    {
        Level0();
        Do("wait 12.5");
        // With its hp set to 100, wellen reaches 2 within 0.1 s.
        Zombies[0].ZombieHp = 100;
        Do("wait 0.1");
        Assert.Equal(2, Game.First.wellen);
    }

    [Fact]
    public void LastWaveShowsBannerAndTrophyComesAtZeroHp()
    {
        Level0();
        // A single wave of weight 2 makes the first wave the last, so the FinalWave banner shows.
        First.zombieChuguai = new[] { 2 };
        Do("wait 12.5");
        Assert.Equal(1f, Alpha("FinalWave"));
        // Hp 50 on every zombie is not a win; at hp 0 the trophy is fully opaque within 2.1 s.
        foreach (var z in Zombies) z.ZombieHp = 50;
        Do("wait 0.1");
        Assert.False(Game.First.isWin);
        foreach (var z in Zombies) z.ZombieHp = 0;
        Do("wait 2.1");
        Assert.Equal((true, 1f), (Game.First.isWin, Alpha("trophy_hi_res")));
    }

    [Fact]
    public void PlantingPlantsOnCellTakesSunStartsCooldown()
    {
        Level0();
        Do("click Card 0", "mouse 1 1");
        // The carried plant follows the mouse at z 5.
        Assert.Equal(new Vector3(1, 1, 5), Tagged("Plating").Single().transform.position);
        Do("hover gezi 3 2");
        // Hovering a free cell shows a PlatingCard preview whose body colour alpha is 0.55.
        Assert.Equal(0.55f, Look(Tagged("PlatingCard").Single()).GetColor(Shader.PropertyToID("_Color")).a);
        Do("click gezi 3 2");
        Assert.Equal((0, 3, 2), Plants.Select(p => (p.ID, p.X, p.Y)).Single());
        // Card 0 costs 50 (250 to 200) and starts a 7.5 s cooldown.
        Assert.Equal((0, 200), (Tagged("PlatingCard").Length, Sun));
        Assert.Equal(7.5f, Game.Get<Cardproperties>("Card 0").nowcoolDown, 1);
    }

    [Fact]
    public void PickUpRefusedWithoutSunOrDuringCooldown()
    {
        Level0();
        // 49 sun is one short of card 0's 50, so pickup is refused with that sound; the later
        // attempt fails on cooldown and plays the same sound.
        Sun = 49;
        Do("click Card 0");
        Assert.Equal((false, "阳光不足"), (CardClick.isPlanting, LastPlayed("Card 0")));
        Sun = 500;
        Do("click Card 0", "click gezi 0 0", "click Card 0");
        Assert.Equal((false, "阳光不足"), (CardClick.isPlanting, LastPlayed("Card 0")));
    }

    [Fact]
    public void RightClickOrSecondCardClickDropsThePlant()
    {
        Level0();
        Do("click Card 0", "rclick");
        Assert.Equal((false, 0), (CardClick.isPlanting, Tagged("Plating").Length));
        Do("click Card 0", "click Card 0");
        Assert.Equal((false, 0), (CardClick.isPlanting, Tagged("Plating").Length));
    }

    [Fact]
    public void CardShowsCooldownBarDimsWhileSunShort()
    {
        Level0();
        Do("click Card 0", "click gezi 0 0", "wait 3");
        // The bar's y scale is the share left: 4.5 / 7.5 = 0.6.
        Assert.Equal(0.6f, Game.Find("Card 0").transform.Find("CoolDown").GetChild(1).localScale.y, 1); // 3 of 7.5 s done
        Do("wait 5");
        float ready = Dim("Card 0");
        // At 10 sun the ready card dims to 0.7 within 0.1 s.
        Sun = 10;
        Do("wait 0.1");
        Assert.Equal((0f, 0.7f), (ready, Dim("Card 0")));
    }

    [Fact]
    public void TakenCellRefusesAnotherPlant()
    {
        Game.Battle(0, null, 0, 1);
        Do("click Card 1", "click gezi 2 2", "click Card 0", "click gezi 2 2");
        // The second plant is refused: one plant, card 0 still carried, only card 1's 50 spent.
        Assert.Equal((1, true, 200), (Plants.Length, CardClick.isPlanting, Sun));
    }

    [Fact]
    public void PotGoesUnderAPlantAndAPlantOnAPot()
    {
        Game.Battle(0, Save(0, 4, 16), 4, 16);
        Sun = 1000;
        // Pot 16 and plant 4 go in both orders on cells 1 1 and 2 2; Cool lets the same cards go
        // again.
        Do("click Card 4", "click gezi 1 1", "click Card 16", "click gezi 1 1");
        Cool();
        Do("click Card 16", "click gezi 2 2", "click Card 4", "click gezi 2 2");
        foreach (int x in new[] { 1, 2 })
        {
            Planting[] cell = Plants.Where(p => p.X == x).OrderBy(p => p.ID).ToArray();
            Assert.Equal(new[] { 4, 16 }, cell.Select(p => p.ID));
            Assert.True(cell[0].plantHavePot);
            // A potted plant sits 0.433 above its cell, an unpotted one on 3 3 only 0.233, so the
            // pot lifts it by 0.2.
            Assert.Equal(Pos("gezi " + x + " " + x).y + 0.433f, cell[0].transform.position.y, 3);
        }
        Cool();
        Do("click Card 4", "click gezi 3 3", "wait 0.1");
        Assert.Equal(Pos("gezi 3 3").y + 0.233f, Plants.Single(p => p.X == 3).transform.position.y, 3);
    }

    [Fact]
    public void PotRefusesAPotAndPottedPlantAPlant()
    {
        Game.Battle(0, Save(0, 0, 16), 0, 16);
        Sun = 1000;
        Do("click Card 16", "click gezi 1 1");
        Cool();
        // A second pot on the pot is refused and dropped by rclick; plant 0 then goes on the pot,
        // and another plant 0 is refused, leaving two plants and the card still carried.
        Do("click Card 16", "click gezi 1 1", "rclick", "click Card 0", "click gezi 1 1");
        Cool();
        Do("click Card 0", "click gezi 1 1");
        Assert.Equal((2, true), (Plants.Length, CardClick.isPlanting));
    }

    [Fact]
    public void WaterRefusesLandPlantsButTakesLilyPad()
    {
        Battle2(15, 0, 17, 15);
        Sun = 1000;
        // gezi 0 2 is water on level 15: card 0 is refused there, card 17 is taken.
        Do("click Card 0", "click gezi 0 2");
        Assert.Empty(Plants);
        Do("rclick", "click Card 17", "click gezi 0 2");
        Assert.Equal(17, Plants.Single().ID);
    }

    [Fact]
    public void LilyPadTakesOnlyWaterPlantsWhichNeedIt()
    {
        Battle2(15, 0, 17, 15);
        Sun = 1000;
        // Card 17 goes on water, card 15 is refused on land at gezi 0 1 and card 0 on the pad, so
        // only the pad stands.
        Do("click Card 17", "click gezi 0 2", "click Card 15", "click gezi 0 1", "rclick", "click Card 0", "click gezi 0 2", "rclick");
        Assert.Single(Plants);
        Do("click Card 15", "click gezi 0 2");
        // Card 15 then stands on the pad and counts it as its pot.
        Assert.True(Plants.Single(p => p.ID == 15).plantHavePot);
    }

    [Fact]
    public void LevelNineClickReplacesAllButType10With38()
    {
        Special(9);
        // Puts a type 10 plant straight on cell 1 1; clicking 4 3 without a card adds a 38 there
        // and keeps the type 10.
        gezi.plantPlant(1, 1, 10, false);
        Do("click gezi 4 3");
        Assert.Equal(new[] { (10, 1, 1), (38, 4, 3) }, Plants.Select(p => (p.ID, p.X, p.Y)).OrderBy(t => t.ID));
    }

    [Fact]
    public void ShovelFollowsMouseFlashesAndDigsUpPlants()
    {
        Level0();
        Do("click Card 0", "click gezi 2 2", "click ShovelBank", "mouse 1 1");
        // The held shovel is drawn at the mouse plus (0.35, 0.3).
        Assert.Equal(new Vector3(1.35f, 1.3f, 0), Pos("Shovel"));
        Do("hover gezi 2 2");
        // Hovering a plant with the shovel raises its body material's _Intensity above 0.
        Assert.True(Look(Plants[0].gameObject).GetFloat(Shader.PropertyToID("_Intensity")) > 0);
        Do("click gezi 2 2");
        Assert.Equal((0, false), (Plants.Length, ShovelBank.chanziNaqi));
        // Digging drops the shovel back to its rest position.
        Assert.Equal(new Vector3(6.66f, 4.045f, 0), Pos("Shovel"));
    }

    [Fact]
    public void ShovelBankDoesNothingOutsideBattle()
    {
        // Card choice is not battle, so the bank click is ignored.
        Game.Level(0);
        Do("click ShovelBank");
        Assert.False(ShovelBank.chanziNaqi);
    }

    [Fact]
    public void ShovelBankDoesNothingWhileCarrying()
    {
        Level0();
        // Carrying a plant blocks taking the shovel.
        Do("click Card 0", "click ShovelBank");
        Assert.False(ShovelBank.chanziNaqi);
    }

    [Fact]
    public void BankClickOrRightClickDropsShovel()
    {
        Level0();
        // A second bank click drops the shovel, and so does a right click.
        Do("click ShovelBank", "click ShovelBank");
        bool twice = ShovelBank.chanziNaqi;
        Do("click ShovelBank", "rclick");
        Assert.Equal((false, false), (twice, ShovelBank.chanziNaqi));
    }

    [Fact]
    public void SunFliesToCounterAddsOnceAndGoes()
    {
        Game.Level(0, null, 1);
        // A sun placed at (3, 0, 0) has not paid by 0.3 s, reaches the counter at (-4.92, 4.17) by
        // 0.45 s, has paid 25 once by 1.45 s while still present, and is gone by 1.75 s.
        var sun = Object.Instantiate(Resources.Load<GameObject>("植物预设体/阳光"), new Vector3(3, 0, 0), Quaternion.identity);
        Do("wait 0.3");
        int flying = Sun;
        Do("wait 0.15");
        Assert.Equal(new Vector3(-4.92f, 4.17f, 0), sun.transform.position);
        Do("wait 1");
        Assert.Equal((250, 275, true), (flying, Sun, Game.Find("阳光") != null));
        Do("wait 0.3");
        Assert.Null(Game.Find("阳光"));
    }

    [Fact]
    public void MenuOrEscapePausesContinueOrSpaceResumes()
    {
        Level0();
        // Both pause routes must give state 1, time scale 0 and the menu canvas at y -0.05; both
        // resumes give state 2, scale 1 and the canvas parked at 999.
        foreach (var (pause, resume) in new[] { ("click anniu 0", "click anniu 1"), ("key Escape", "key Space") })
        {
            Do(pause, "wait 0.1");
            Assert.Equal((1, 0f, -0.05f), (First.gameState, Time.timeScale, Pos("CaidanCanvas").y));
            Do(resume);
            Assert.Equal((2, 1f, 999f), (First.gameState, Time.timeScale, Pos("CaidanCanvas").y));
        }
    }

    [Fact]
    public void SpeedButtonSwitchesBetweenOneAndTwoTimes()
    {
        Level0();
        // anniu 4 switches between 2x and 1x, setting Time.timeScale and jiasubeishu together and
        // relabelling itself.
        Do("click anniu 4");
        Assert.Equal((2f, 2f, "当前速度2X"), (Time.timeScale, First.jiasubeishu, Text("anniu 4")));
        Do("click anniu 4");
        Assert.Equal((1f, 1f, "点击加速"), (Time.timeScale, First.jiasubeishu, Text("anniu 4")));
    }

    [Fact]
    public void RestartReopensCardChoiceHomeAndNextMapLeave()
    {
        foreach (var (id, scene) in new[] { (2, "Xuanguan"), (17, "Xuanguan"), (3, "SampleScene") })
        {
            Level0();
            // From the pause menu anniu 2 and 17 lead to Xuanguan and anniu 3 to SampleScene, each
            // setting the time scale back to 1.
            Do("click anniu 0", "wait 0.1", "click anniu " + id, "wait 1");
            Assert.Equal((scene, 1f), (Game.Scene, Time.timeScale));
        }
        // After the last pass the level is back at card choice: gameState 0, no tray slot used,
        // Card 0 in pool slot 0.
        Assert.Equal((0, 0, "0"), (First.gameState, First.nowGezi, Parent("Card 0")));
    }

    [Fact]
    public void OptionsButtonOpensAndClosesTheMenu()
    {
        Game.New("Zhucaidan");
        // anniu 21 opens caidan and a second press closes it; anniu 22 closes it too.
        Do("click anniu 21");
        bool open = Game.Find("caidan") != null;
        Do("click anniu 21");
        bool toggled = Game.Find("caidan") != null;
        Do("click anniu 21", "click anniu 22");
        Assert.Equal((true, false, false), (open, toggled, Game.Find("caidan") != null));
    }

    [Fact]
    public void ZuobiDebugToolsDrainCooldownsAndSpawnSun()
    {
        Game.New("Xuanguan");
        First.zuobi = true;
        // With zuobi set before the level, anniu 5 shows at (-7, 1, 0) instead of being parked at
        // y 999.
        Do("click guanqia 0", "wait 5", "click Card 0", "click SeedChooser_Button", "wait 6");
        Assert.Equal(new Vector3(-7, 1, 0), Pos("anniu 5"));
        Do("click Card 0", "click gezi 0 0", "drag anniu 5 0.2");
        Assert.InRange(Game.Get<Cardproperties>("Card 0").nowcoolDown, 3f, 4.5f); // 7.5 s less 0.3 a held frame
        Do("drag anniu 6 0.1", "wait 0.5");
        // Card 0's cost leaves 200, then six 25-sun drops bring it to 350.
        Assert.Equal(200 + 6 * 25, Sun);
    }

    [Fact]
    public void DebugKillsFirstZombieAndTogglesDebugMode()
    {
        Level0();
        Do("click anniu 0", "wait 0.1", "click anniu 8");
        // anniu 8 in the pause menu turns zuobi on and relabels itself; the setting carries
        // through the restart by anniu 3.
        Assert.Equal((true, "Debug ： 开"), (First.zuobi, Text("anniu 8")));
        Do("click anniu 3", "wait 5", "click SeedChooser_Button", "wait 6");
        Zombie z = Game.Spawn(0, 2, 8);
        // anniu 7 brings the spawned zombie's hp to 0; pressing anniu 8 again turns zuobi off.
        Do("click anniu 7", "click anniu 0", "wait 0.1", "click anniu 8");
        Assert.Equal((0, false, "Debug ： 关"), (z.ZombieHp, First.zuobi, Text("anniu 8")));
    }
}
