/*
 * Tests for plants, shots, zombies, the lawn mower, defeat, the reward draw, the card reveal and
 * the hammer. Each test first loads a scene with Game.Battle or Game.New (directly or through
 * Fresh or Draw), then spawns objects, advances time with "wait" steps through Game.Do or single
 * Host steps, and asserts on fields such as ZombieHp, HP and the saved GameData. The static
 * helpers build plants, shots and zombies and play a battle through to a win. Polling loops are
 * capped at 200 or 300 rounds, so a broken behaviour fails an assertion instead of hanging.
 */
using System.Linq;
using GameStart;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class CombatTests
{
    // Every card the draw can give, by tier (Wins.getXiyouGroup).
    static readonly int[][] Tiers =
    {
        new[] { 6, 8, 30, 36 }, new[] { 2, 3, 9, 16, 22, 26, 27, 34, 35 },
        new[] { 4, 7, 10, 11, 12, 15, 19, 21, 23, 24, 28, 31, 37 }, new[] { 13, 18, 29, 39 }, new[] { 14, 38, 40 }, new[] { 32 },
    };

    /// <summary>
    /// Arguments are (x, y, id), and tests later look the cell up as "gezi x y". In the mower test,
    /// X runs over 0 to 8 across a lane, and Y is the lane.
    /// </summary>
    static Planting Plant(int x, int y, int id) => gezi.plantPlant(x, y, id, false).GetComponent<Planting>();

    static zidan Shot(int id, int state, int line, float x, float y)
    {
        // The lane is set on the shot apart from its position, so a shot's y and its Line can
        // differ. State is 0 for the straight shots and 3 in the homing test.
        zidan z = Object.Instantiate(Scenes.Shot(id, state), new Vector3(x, y, 0), Quaternion.identity).GetComponent<zidan>();
        z.Line = line;
        return z;
    }

    // A shot fired from 2 units left of the zombie, at its body's height.
    static zidan ShootAt(Zombie z, int id) => Shot(id, 0, z.line, z.transform.position.x - 2, z.transform.position.y + 0.5f);

    // A zombie as a wave places it, for the rules of TakeDamage (which only reads the save).
    static Zombie Fresh(int type, GameData save = null)
    {
        // Only the Xuanguan scene is loaded, not a battle. The tests using this read HP right
        // after TakeDamage, with no wait in between. The zombie is in lane 2 at x 5.
        Game.New("Xuanguan", save);
        return Game.Spawn(type, 2, 5);
    }

    // The starting cards and every drawable card but these.
    static GameData AllBut(params int[] missing) =>
        new GameData { scores = new[] { 0, 1, 5 }.Concat(Tiers.SelectMany(t => t)).Except(missing).ToArray() };

    // Every wave sent and every zombie killed: the trophy comes in.
    static void Win()
    {
        // The limit is 200 rounds of 0.5 s each, 100 s in all. Each round deals 10000 to every
        // object tagged Zombie, so waves are killed as they arrive, and the loop ends as soon as
        // isWin is set.
        for (int i = 0; i < 200 && !Game.First.isWin; i++)
        {
            foreach (GameObject g in GameObject.FindGameObjectsWithTag("Zombie")) g.GetComponent<Zombie>().TakeDamage(10000, 0);
            Game.Do("wait 0.5");
        }
        Assert.True(Game.First.isWin);
    }

    // A started level 0 battle won as this level, then the trophy clicked once it is in.
    static void Draw(GameData save, int level)
    {
        // Battle 0 is always played. The level number is assigned after Game.Battle, so the reward
        // logic sees the level given here.
        Game.Battle(0, save);
        First.guanqiaxuhao = level;
        Win();
        // The 2 s wait clears the delay before a trophy click counts; a click 1 s after the win is
        // ignored in the trophy test. The 5.2 s wait covers the scene change, which takes more
        // than 3.1 s.
        Game.Do("wait 2", "click trophy_hi_res", "wait 5.2");
    }

    // ---- Plants

    [Fact]
    public void PeashooterFiresOnlyAtAZombieInItsLane()
    {
        Game.Battle(0);
        Plant(0, 2, 0);
        Zombie other = Game.Spawn(0, 1, 6);
        Game.Do("wait 2");
        // After 2 s with only a lane-1 zombie, no "zidan 0" object may exist. 270 is type 0's full
        // HP, so the lane-1 zombie must be untouched at the end.
        Assert.Null(Game.Find("zidan 0"));
        Zombie mine = Game.Spawn(0, 2, 6);
        Game.Do("wait 4");
        Assert.True(mine.ZombieHp < 270);
        Assert.Equal(270, other.ZombieHp);
    }

    [Fact]
    public void SunflowerGivesItsFirstSunAbout3_6sAfterPlanting()
    {
        Game.Battle(10, new GameData { Maoxian = 10 }); // background 1: no sun falls from the sky
        int sun = Game.First.Sun;
        Plant(0, 0, 1);
        // Sun is checked unchanged at 3.3 s and raised by 25 at 3.9 s, bracketing the first drop
        // at about 3.6 s.
        Game.Do("wait 3.3");
        Assert.Equal(sun, Game.First.Sun);
        Game.Do("wait 0.6");
        Assert.Equal(sun + 25, Game.First.Sun);
    }

    [Fact]
    public void WallNutShowsDamageSpritesBelowTwoThirdsAndOneThird()
    {
        Game.Battle(0);
        Planting nut = Plant(2, 2, 2);
        SpriteRenderer body = nut.transform.Find("body/WALLNUT_BODY").GetComponent<SpriteRenderer>();
        // HP is set directly, and the sprite must follow within 0.1 s. From the full 300, the two
        // thresholds are 200 and 100, so 190 and 90 fall just below each.
        nut.HP = 190;
        Game.Do("wait 0.1");
        Assert.Equal("breakImage1", body.sprite.name);
        nut.HP = 90;
        Game.Do("wait 0.1");
        Assert.Equal("breakImage2", body.sprite.name);
    }

    [Fact]
    public void PotatoMineArmsAfter16_8sThenBlastsTheZombiesOfItsLane()
    {
        Game.Battle(0);
        Planting mine = Plant(2, 2, 3);
        // zhuangTai is still 1 at 16 s and 2 at 17 s, which brackets arming at 16.8 s.
        Game.Do("wait 16");
        Assert.Equal(1, mine.zhuangTai);
        Game.Do("wait 1");
        Assert.Equal(2, mine.zhuangTai);
        // Both zombies stand half a unit right of the mine. The destroyed zombie and mine compare
        // equal to null through Unity's overloaded ==, while the lane-1 zombie keeps all 270.
        float x = mine.transform.position.x + 0.5f;
        Zombie hit = Game.Spawn(0, 2, x), spared = Game.Spawn(0, 1, x);
        Game.Do("wait 0.1");
        Assert.True(hit == null && mine == null);
        Assert.Equal(270, spared.ZombieHp);
        Assert.False(Game.Get<gezi>("gezi 2 2").thisPlant);
    }

    [Fact]
    public void CherryBombDestroysZombiesInItsThreeByThreeAndFreesItsCell()
    {
        Game.Battle(0);
        Planting bomb = Plant(4, 2, 10);
        float x = bomb.transform.position.x;
        // up and down are one unit right and left in the lanes next to the bomb, inside its 3×3.
        // farLane is two lanes away and farAhead 3.5 units ahead, so both must survive the 1.1 s
        // fuse.
        Zombie up = Game.Spawn(0, 1, x + 1), down = Game.Spawn(0, 3, x - 1);
        Zombie farLane = Game.Spawn(0, 4, x), farAhead = Game.Spawn(0, 2, x + 3.5f);
        Game.Do("wait 1.1");
        Assert.True(up == null && down == null && bomb == null);
        Assert.True(farLane != null && farAhead != null);
        Assert.False(Game.Get<gezi>("gezi 4 2").thisPlant);
    }

    [Fact]
    public void SquashSlamsAndFreesItsCellAlsoWhenItsTargetIsGoneBeforeTheJump()
    {
        Game.Battle(0);
        Planting squash = Plant(4, 2, 35);
        float x = squash.transform.position.x;
        Zombie near = Game.Spawn(0, 2, x + 1), target = Game.Spawn(0, 2, x + 1.2f);
        Game.Do("wait 0.5");
        // target is destroyed 0.5 s in, before the jump. The squash must still slam, taking near
        // below 100 from its 270, and free the cell.
        Object.Destroy(target.gameObject);
        Game.Do("wait 4");
        Assert.True(squash == null && near.ZombieHp < 100);
        Assert.False(Game.Get<gezi>("gezi 4 2").thisPlant);
    }

    [Fact]
    public void PlantAtZeroHpIsRemovedAndItsCellFreed()
    {
        Game.Battle(0);
        Planting p = Plant(3, 1, 0);
        Game.Do("wait 0.1");
        // HP is set to 0 directly, not reduced by damage, so removal here depends on the HP value
        // alone.
        p.HP = 0;
        Game.Do("wait 0.1");
        Assert.True(p == null);
        Assert.False(Game.Get<gezi>("gezi 3 1").thisPlant);
    }

    [Theory]
    [InlineData(23, 500, 110)] // 390
    [InlineData(39, 200, 90)] // 110
    [InlineData(29, 450, 150)] // 300
    [InlineData(29, 300, 30)] // 90% at 300 and under
    public void BlastAndRoseHitAZombieOnceByItsHp(int id, int hp, int left)
    {
        Game.Battle(0);
        Game.First.Sun = 1000;
        float x = Plant(1, 2, id).transform.position.x;
        Zombie z = Game.Spawn(0, 2, x + 2.5f);
        Game.Do("wait 0.1");
        z.ZombieHp = hp;
        // HP is reset after 0.1 s, then polled every 0.02 s for up to 6 s until it first changes.
        // For example, id 23 hitting 500 leaves 110 after its 390, and id 29 at 300 takes 90%,
        // leaving 30.
        for (int i = 0; i < 300 && z.ZombieHp == hp; i++) Game.Do("wait 0.02");
        Assert.Equal(left, z.ZombieHp);
    }

    [Fact]
    public void BurstStrikesTheLeftmostUnstruckZombieEachTimeAndGoesOnWhenOneIsDestroyed()
    {
        Game.Battle(0);
        float x = Plant(0, 2, 32).transform.position.x;
        Zombie first = Game.Spawn(0, 2, x + 3), gone = Game.Spawn(0, 1, x + 4), last = Game.Spawn(0, 3, x + 5);
        // The zombies stand 3, 4 and 5 units ahead in lanes 2, 1 and 3. When first is down to 2,
        // last must still be at 270, so strikes go from left to right.
        for (int i = 0; i < 300 && first.ZombieHp > 2; i++) Game.Do("wait 0.02");
        Assert.Equal((2, 270), (first.ZombieHp, last.ZombieHp));
        // gone is next in order. Destroying it must not stall the sequence: within 1 s last also
        // falls to 2 or below.
        Object.Destroy(gone.gameObject);
        Game.Do("wait 1");
        Assert.True(last.ZombieHp <= 2);
    }

    // ---- Projectiles

    [Fact]
    public void StraightShotHitsOnlyAZombieOfItsOwnLine()
    {
        Game.Battle(0);
        Zombie z = Game.Spawn(0, 2, 2);
        // This shot flies in lane 1 at y -0.9 and must pass the lane-2 zombie. The aimed shot then
        // takes 20, from 270 to 250.
        Shot(0, 0, 1, 0, -0.9f);
        Game.Do("wait 0.6");
        Assert.Equal(270, z.ZombieHp);
        ShootAt(z, 0);
        Game.Do("wait 0.6");
        Assert.Equal(250, z.ZombieHp);
    }

    [Fact]
    public void LobbedShotFliesOverTheScreenDoorToTheBody()
    {
        Game.Battle(0);
        Plant(0, 2, 8);
        // Type 11's twoDefHp of 1100 must stay full while its body HP drops, so the lobbed shot
        // lands past that armour.
        Zombie z = Game.Spawn(11, 2, 3);
        Game.Do("wait 4");
        Assert.True(z.ZombieHp < 270);
        Assert.Equal(1100, z.twoDefHp);
    }

    [Fact]
    public void HomingShotTurnsToTheLeftmostZombieOfAnyLane()
    {
        Game.Battle(0);
        Zombie z = Game.Spawn(0, 4, 0);
        // The shot starts in lane 0 at x -3, high up, and the zombie is in lane 4 at x 0. Losing
        // 20 within 2.5 s shows the shot turned.
        Shot(0, 3, 0, -3, 2.7f);
        Game.Do("wait 2.5");
        Assert.Equal(250, z.ZombieHp);
    }

    [Fact]
    public void FrozenPeaFreezesForTenSecondsAndHalvesTheWalk()
    {
        Game.Battle(0);
        Zombie z = Game.Spawn(0, 2, 2);
        ShootAt(z, 9);
        Game.Do("wait 0.6");
        Assert.Equal(250, z.ZombieHp);
        // An iceTime between 9 and 10 after 0.6 s means a 10 s count running down. The Animator
        // speed must equal half of walkSpeed to 3 decimals.
        Assert.InRange(z.iceTime, 9, 10);
        Assert.Equal(z.walkSpeed / 2, z.GetComponent<Animator>().speed, 3);
    }

    [Fact]
    public void PoisonTicksFifteenASecondPastTheOuterArmour()
    {
        Game.Battle(0);
        Zombie z = Game.Spawn(7, 2, 2);
        ShootAt(z, 10);
        Game.Do("wait 0.5");
        // The outer armour, 1100 on type 7, takes the 20 from the hit. The body then loses 15 in
        // the next second, 270 to 255, while the armour is still on.
        Assert.Equal(1080, z.twoDefHp);
        Assert.InRange(z.DuTime, 9, 10);
        Game.Do("wait 1");
        Assert.Equal(255, z.ZombieHp);
    }

    [Fact]
    public void FireSplashHurtsZombiesOfTheHitLaneWithin1_2()
    {
        Game.Battle(0);
        Zombie hit = Game.Spawn(0, 2, 2), near = Game.Spawn(0, 2, 2.5f), otherLane = Game.Spawn(0, 1, 2);
        ShootAt(hit, 11);
        Game.Do("wait 0.6");
        // The hit zombie loses 35, the one 0.5 units behind in the same lane loses 15, and the
        // other lane loses nothing.
        Assert.Equal(235, hit.ZombieHp);
        Assert.Equal(255, near.ZombieHp);
        Assert.Equal(270, otherLane.ZombieHp);
    }

    [Theory]
    [InlineData(0, false)]
    [InlineData(1, true)]
    public void ButterHitStunsThreeTimesInFourElseKnocksBack(int seed, bool knockedBack)
    {
        Game.Battle(0);
        Zombie z = Game.Spawn(0, 2, 2);
        Game.Do("wait 0.1");
        float x = z.transform.position.x;
        // Seeding Unity's Random just before the shot fixes the roll. One seed gives a stun with
        // the Animator disabled; the other gives a push of more than 0.5 units right with the
        // Animator still on.
        Random.InitState(seed);
        ShootAt(z, 2);
        Game.Do("wait 0.5");
        Assert.Equal(knockedBack, z.transform.position.x > x + 0.5f);
        Assert.Equal(knockedBack, z.GetComponent<Animator>().enabled);
    }

    [Fact]
    public void ZombiePeaHurtsThePlantsInItsPath()
    {
        Game.Battle(0);
        Planting nut = Plant(0, 2, 2);
        Game.Spawn(5, 2, 6);
        Game.Do("wait 3.5");
        Assert.True(nut.HP < 300);
        // A multiple of 20 lost means only whole 20-point hits reached the nut from the type 5
        // zombie at x 6.
        Assert.Equal(0, (300 - nut.HP) % 20);
    }

    // ---- Zombies

    [Fact]
    public void ZombieWalksLeftByRootMotion()
    {
        Game.Battle(0);
        Zombie z = Game.Spawn(0, 2, 5);
        Game.Do("wait 1");
        // In 1 s the zombie must move between 0.29 and 0.4 units left of x 5.
        Assert.InRange(z.transform.position.x, 5 - 0.4f, 5 - 0.29f);
    }

    [Fact]
    public void ZombieEatsATouchedPlantOfItsOwnLineOnly()
    {
        Game.Battle(0);
        Planting nut = Plant(4, 2, 2);
        float x = nut.transform.position.x + 0.3f;
        Zombie eater = Game.Spawn(0, 2, x), stranger = Game.Spawn(0, 2, x);
        // Both zombies start on the same spot, but SetLine(1) moves one to another lane, so only
        // the lane-2 one may bite.
        stranger.SetLine(1);
        Game.Do("wait 1");
        Assert.True(eater.isPeng && !stranger.isPeng);
        Assert.InRange(nut.HP, 200, 260);
        // 4 HP every 0.04 s of physics time: 100 HP a second of game time at 1× and at 2×.
        foreach (var (speed, second) in new[] { ("wait 0", "wait 1"), ("click anniu 4", "wait 0.5") })
        {
            Game.Do(speed);
            nut.HP = 300;
            Game.Do(second);
            // The band of 96 to 104 allows one 4 HP bite either way of 100.
            Assert.InRange(300 - nut.HP, 96, 104);
        }
    }

    [Fact]
    public void ZombieLosesArmThenHeadThenBleedsAndDies()
    {
        Game.Battle(0);
        Zombie z = Game.Spawn(0, 2, 5);
        Game.Do("wait 0.1");
        // The first 100 takes 270 to 170: the lower arm drops and the head stays. The next 100
        // takes it to 70, removing the head and setting falseDie, and HP keeps falling from there.
        z.TakeDamage(100, 0);
        Game.Do("wait 0.1");
        Assert.True(z.DiaoShou && z.transform.Find("ZOMBIE_OUTERARM_LOWER") == null && z.transform.Find("ZOMBIE_HEAD") != null);
        z.TakeDamage(100, 0);
        Game.Do("wait 0.5");
        Assert.True(z.falseDie && z.transform.Find("ZOMBIE_HEAD") == null);
        Assert.True(z.ZombieHp < 70);
        z.TakeDamage(100, 0);
        Game.Do("wait 0.1");
        // A third hit retags the zombie as ZombieDie, and the object must be gone within 3 s.
        Assert.Equal("ZombieDie", z.tag);
        Game.Do("wait 3");
        Assert.True(z == null);
    }

    // ---- Zombie.TakeDamage rules

    [Fact]
    public void DamageGoesToOuterArmourThenInnerArmourThenBodyWithoutCarryOver()
    {
        Zombie paper = Fresh(7);
        paper.TakeDamage(100, 0);
        Assert.Equal((1000, 270), (paper.twoDefHp, paper.ZombieHp));
        Zombie cone = Game.Spawn(1, 2, 5);
        cone.TakeDamage(400, 0);
        // The cone's oneDefHp ends at -30 after 400, while the body keeps 270. Excess damage past
        // a layer is not carried into the next.
        Assert.Equal((-30, 270), (cone.oneDefHp, cone.ZombieHp));
        Zombie plain = Game.Spawn(0, 2, 5);
        plain.TakeDamage(100, 0);
        Assert.Equal(170, plain.ZombieHp);
    }

    [Theory]
    [InlineData(4, 0)]
    [InlineData(0, 1)]
    public void InState1PoleZombiesTakeNothingAndOthersOnePerHit(int type, int lost)
    {
        Zombie z = Fresh(type);
        z.zhuangtai = 1;
        // With zhuangtai at 1, a hit of 100 costs type 4 nothing and type 0 exactly 1.
        z.TakeDamage(100, 0);
        Assert.Equal(270 - lost, z.ZombieHp);
    }

    [Fact]
    public void ShieldedZombieTakesOnePerHitUnlessTheHitExceeds20000()
    {
        Zombie z = Fresh(0);
        z.WudiTime = 1;
        // With WudiTime set, 20000 still costs only 1, but 20001 lands in full: 269 - 20001 =
        // -19732.
        z.TakeDamage(20000, 0);
        Assert.Equal(269, z.ZombieHp);
        z.TakeDamage(20001, 0);
        Assert.Equal(269 - 20001, z.ZombieHp);
    }

    [Fact]
    public void Difficulty1DoublesEveryHitAfterTheClamps()
    {
        Zombie z = Fresh(0, new GameData { Difficulty = 1 });
        // 20 is doubled to 40, taking 270 to 230. With the shield, the 1 is doubled to 2, giving
        // 228.
        z.TakeDamage(20, 0);
        Assert.Equal(230, z.ZombieHp);
        z.WudiTime = 1;
        z.TakeDamage(100, 0);
        Assert.Equal(228, z.ZombieHp);
    }

    // ---- Lawn mower

    [Fact]
    public void MowerStopsItsLaneLeftOf3FillsItWithPlant10AndGoes()
    {
        Game.Battle(0);
        xiaotuiche mower = Object.FindObjectsOfType<xiaotuiche>().Single(m => m.line == 2);
        Zombie near = Game.Spawn(0, 2, 2), far = Game.Spawn(0, 2, 5), other = Game.Spawn(0, 1, 0);
        Game.Do("wait 0.1");
        // The mower starts when touching, at x -4.6, reaches it. Within 0.03 s, plant 10 must fill
        // X 0 to 8 of lane 2. near, at x 2, is stopped with walkSpeed 0, while far, at x 5, and
        // the lane-1 zombie keep walking.
        Zombie touching = Game.Spawn(0, 2, -4.6f);
        Game.Do("wait 0.03"); // two frames: a physics step or two
        Assert.True(mower == null);
        Assert.Equal(Enumerable.Range(0, 9), GameObject.FindGameObjectsWithTag("LivePlant").Select(g => g.GetComponent<Planting>())
            .Where(p => p.ID == 10 && p.Y == 2).Select(p => p.X).OrderBy(i => i));
        Assert.True(touching.GetComponent<Animator>().speed == 0 && near.GetComponent<Animator>().speed == 0 && near.walkSpeed == 0);
        Assert.True(far.GetComponent<Animator>().speed > 0 && other.GetComponent<Animator>().speed > 0);
    }

    [Fact]
    public void FakeDeadZombieRollsOverTheMowerUntouched()
    {
        Game.Battle(0);
        Zombie z = Game.Spawn(0, 2, -4.6f);
        // A zombie with falseDie at the same spot must leave the lane-2 mower in place and place
        // no plants.
        z.falseDie = true;
        Game.Do("wait 0.2");
        Assert.Single(Object.FindObjectsOfType<xiaotuiche>(), m => m.line == 2);
        Assert.Empty(GameObject.FindGameObjectsWithTag("LivePlant"));
    }

    // ---- Defeat

    [Fact]
    public void LiveZombiePastTheHouseShowsDefeatAndFreezesTimeButAFakeDeadOneDoesNot()
    {
        Game.Battle(0);
        Game.Spawn(0, 2, -6.5f).falseDie = true;
        Game.Do("wait 0.2");
        // gameState stays 2 while a fake-dead zombie is past the house. A live one turns it to 1,
        // shows shibaiPanel, removes "anniu 0" and sets Time.timeScale to 0.
        Assert.True(First.gameState == 2 && Game.Find("shibaiPanel") == null);
        Game.Spawn(0, 3, -6.5f);
        Game.Do("wait 0.2");
        Assert.NotNull(Game.Find("shibaiPanel"));
        Assert.Null(Game.Find("anniu 0"));
        Assert.Equal(1, First.gameState);
        Assert.Equal(0, Time.timeScale);
    }

    // ---- Reward draw

    [Fact]
    public void TrophyClickAfter1_75sOfAWinDrawsAnUnownedCardAndUnlocksTheNextLevel()
    {
        Game.Battle(0);
        Win();
        // A click 1 s after the win leaves the scene unchanged. A later click opens "Xuanguan 5"
        // and raises Maoxian from 0 to 1. The scores then begin with 0, 1, 5 and the drawn card.
        Game.Do("wait 1", "click trophy_hi_res", "wait 3.5");
        Assert.Equal("SampleScene", Game.Scene);
        Game.Do("click trophy_hi_res", "wait 3.1");
        Assert.Equal("Xuanguan 5", Game.Scene);
        GameData save = Game.Save;
        Assert.Equal(1, save.Maoxian);
        Assert.Equal(new[] { 0, 1, 5, First.cardID }, save.scores.Take(4)); // 15 and 18 bring 17 along
        Assert.Contains(First.cardID, Tiers.SelectMany(t => t));
    }

    [Theory]
    [InlineData(6, 0)]
    [InlineData(2, 1)]
    [InlineData(4, 2)]
    [InlineData(13, 3)]
    [InlineData(14, 4)]
    [InlineData(32, 5)]
    public void DrawGivesTheLastUnownedCardWithItsTier(int card, int tier)
    {
        // With every other drawable card owned, the draw can only give this card, and its tier is
        // its index in Tiers.
        Draw(AllBut(card), 0);
        Assert.Equal((card, tier), (First.cardID, First.xiyoudu));
        Assert.Contains(card, Game.Save.scores);
    }

    [Theory]
    [InlineData(0, 15, 17)]
    [InlineData(9, 2, 20, 33)]
    [InlineData(14, 2, 41)]
    public void DrawAddsTheBonusCards(int level, int card, params int[] bonus)
    {
        GameData save = AllBut(card);
        // Maoxian equals the level played, which makes it a new level. The saved list gains the
        // drawn card and then the bonus cards, in that order.
        save.Maoxian = level;
        Draw(save, level);
        Assert.Equal(save.scores.Concat(new[] { card }).Concat(bonus), Game.Save.scores);
    }

    [Fact]
    public void DrawOnTheEndlessLevelRaisesTheFloorInsteadOfUnlocking()
    {
        // On level 18, Maoxian stays at 18, and wujinceng rises from 3 to 4.
        Draw(new GameData { Maoxian = 18, wujinceng = 3 }, 18);
        Assert.Equal((18, 4), (Game.Save.Maoxian, Game.Save.wujinceng));
    }

    [Theory]
    [InlineData(true, 0, 0)] // every drawable card owned
    [InlineData(false, 1, 0)] // a replayed level
    [InlineData(false, 0, 100)] // a special level
    public void WithoutADrawTheTrophyGoesBackToLevelSelect(bool allOwned, int maoxian, int level)
    {
        GameData save = allOwned ? AllBut() : new GameData();
        save.Maoxian = maoxian;
        Draw(save, level);
        // In all three cases, the scene returns to Xuanguan and the saved scores are unchanged.
        Assert.Equal("Xuanguan", Game.Scene);
        Assert.Equal(save.scores, Game.Save.scores);
    }

    [Fact]
    public void WithNothingToDrawANewLevelStillGivesItsBonusCardsAndUnlocksTheNext()
    {
        GameData save = AllBut();
        save.Maoxian = 9;
        Draw(save, 9);
        Assert.Equal("Xuanguan", Game.Scene);
        // Level 9 is unlocked to 10, and its bonus cards 20 and 33 are added even though no card
        // is drawn.
        Assert.Equal(10, Game.Save.Maoxian);
        Assert.Equal(save.scores.Concat(new[] { 20, 33 }), Game.Save.scores);
    }

    // ---- Card reveal

    [Theory]
    [InlineData(5, 0.4f, 0f, 0f)]
    [InlineData(1, 1f, 1f, 1f)]
    public void RevealShowsTheCardEnlargedNamedAndFadesTheRarityTint(int rarity, float r, float g, float b)
    {
        Game.New("Xuanguan");
        First.cardID = 32;
        First.xiyoudu = rarity;
        SceneManager.LoadScene("Xuanguan 5");
        // Two Host steps let the loaded scene start. The card is then scaled to 1.8, and the texts
        // show the entries "植物 32" and "植物 32 的说明".
        Host.Step();
        Host.Step();
        Assert.Equal(1.8f, Game.Find("Card 32").transform.localScale.x, 3);
        jicheng j = Game.Get<jicheng>("jicheng");
        Assert.Equal(("植物 32", "植物 32 的说明"), (j.text1.text, j.text2.text));
        Color c = j.baimu.GetComponent<SpriteRenderer>().color;
        // Rarity 5 tints the overlay (0.4, 0, 0) and rarity 1 leaves it white. Its alpha must
        // reach 0 within 0.7 s.
        Assert.Equal((r, g, b), (c.r, c.g, c.b));
        Game.Do("wait 0.7");
        Assert.Equal(0, j.baimu.GetComponent<SpriteRenderer>().color.a, 3);
    }

    // ---- Hammer

    [Fact]
    public void HammerClickTakes510FromAZombieInReachOnlyWhilePlaying()
    {
        Game.New("Xuanguan", new GameData { Maoxian = 4 });
        // Level 4 is picked from the select screen, and 11 s later gameState is 2.
        Game.Do("click guanqia 4", "wait 11");
        Assert.Equal(2, First.gameState);
        Zombie z = Game.Spawn(7, 2, 3);
        void Strike()
        {
            // The cursor is placed 0.5 units above the zombie's origin, and press and release come
            // one frame apart.
            Host.MoveMouse(z.transform.position + new Vector3(0, 0.5f, 0));
            Host.Wait(0.2f);
            Host.Press(null);
            Host.Step();
            Host.Release();
            Host.Step();
        }
        First.gameState = 1;
        Strike();
        // With gameState at 1 the click does nothing. At 2, the outer armour drops by 510, from
        // 1100 to 590.
        Assert.Equal(1100, z.twoDefHp);
        First.gameState = 2;
        Strike();
        Assert.Equal(590, z.twoDefHp);
    }

    [Fact]
    public void HammerIsRemovedOnAWin()
    {
        Game.Battle(0);
        Assert.NotNull(Game.Find("Chuizi"));
        // isWin is set directly, and a single Host step must remove "Chuizi".
        Game.First.isWin = true;
        Host.Step();
        Assert.Null(Game.Find("Chuizi"));
    }
}
