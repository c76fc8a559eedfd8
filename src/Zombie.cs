/*
 * Drives one zombie that walks a row (line), eats plants it touches, reacts to freeze, poison and
 * damage-reduction timers, loses armor, arms and head as HP falls, bleeds out while headless and
 * finally dies. Id selects per-type behavior throughout, and zhuangtai, isPeng and falseDie are
 * the shared state that the collision callback, Update and the coroutines read and write. Damage
 * enters through TakeDamage, which puts each hit on the second defense, the first defense or the
 * body. Update then turns those HP values into sprite changes, dropped parts and effects.
 * OnCollisionStay starts and sustains eating while zeroing Pengtime, and Update ends eating
 * through HuiWalk and ExitEat once contact has lapsed.
 */
using DG.Tweening;
using PrimeTween;
using System.Collections;
using UnityEngine;

public class Zombie : MonoBehaviour
{
    /// <summary>
    /// The plant currently being eaten; it is set on first contact and compared with the colliding
    /// object, so only that plant is chewed.
    /// </summary>
    public GameObject nowEat;
    /// <summary>
    /// Random 0 or 1 from Start; OnCollisionStay ignores any plant whose own shortNutNumber equals
    /// this value.
    /// </summary>
    public int shortNutNumber;
    /// <summary>
    /// Seconds of freeze left. It counts down in Update only while no poison is active, halving
    /// speed and tinting the zombie blue.
    /// </summary>
    public float iceTime;
    /// <summary>
    /// Seconds of damage reduction left; while it is above 0, TakeDamage cuts hits of 20000 or less
    /// to 1. A nearby intact Id 12 zombie refreshes it to 0.33 every frame.
    /// </summary>
    public float WudiTime;
    /// <summary>
    /// Seconds of poison left; Update parks it at -1 to mean no poison.
    /// </summary>
    public float DuTime;
    /// <summary>
    /// Accumulates time while poisoned; each time it passes 1 second it resets and a 15-damage tick
    /// is applied.
    /// </summary>
    public float DuBoomTime;
    public Sprite head2;
    public GameObject pea;
    /// <summary>
    /// fangju2 is the second-defense object and fangju1 the first; each flashes when its HP absorbs
    /// a hit and is destroyed when that HP runs out.
    /// </summary>
    public GameObject fangju1, fangju2;
    /// <summary>
    /// fjsh1 and fjsh2 are the first-defense damage sprites at two-thirds and one-third HP, and an
    /// Id 3 charge also puts them on the head and body; fjsh21 and fjsh22 are the same stages for
    /// the second defense.
    /// </summary>
    public Sprite fjsh1, fjsh2,fjsh21,fjsh22;
    public UnityEngine.Rendering.SortingGroup sortingGroup;
    public ParticleSystem headEffect, handEffect, oneDefEffect, twoDefEffect;
    public Sprite duanshou;
    /// <summary>
    /// Id picks the per-type branches across the class; line is the row, matched against plant.Y
    /// for eating and against other zombies for the Id 12 shield.
    /// </summary>
    public int Id,line;
    //僵尸生命
    public int ZombieHp, maxZombieHp, oneDefHp, maxOneDefHp, twoDefHp, maxTwoDefHp;
    public int chuguaiquanzhong;
    /// <summary>
    /// liveTime paces the headless HP drain, trueLiveTime totals seconds alive, and shuxingTime
    /// times the Id 5 pea shots.
    /// </summary>
    public float liveTime, trueLiveTime, shuxingTime;
    /// <summary>
    /// eatTime paces bites and eatTime2 paces the chomp flash and sound.
    /// </summary>
    public float eatTime, eatTime2,speed;
    /// <summary>
    /// Set when the death sequence starts, so that sequence runs a single time.
    /// </summary>
    public bool Die;
    /// <summary>
    /// isPeng is true while eating a plant; zombieChufa records that an Id 3 zombie has already
    /// used its one charge.
    /// </summary>
    public bool isPeng, zombieChufa;
    /// <summary>
    /// Time since the last eating contact: OnCollisionStay zeroes it on each contact step, and
    /// HuiWalk ends eating once it reaches 0.093 s.
    /// </summary>
    public float Pengtime;
    /// <summary>
    /// Headless phase: once it is set, HP drains by 1 every 0.05 s, and since HP is already at or
    /// below the eating bound the zombie cannot eat again.
    /// </summary>
    public bool falseDie;
    /// <summary>
    /// One-shot flags so the arm, first defense and second defense are each dropped only once.
    /// </summary>
    public bool DiaoShou, DiaoOneDef, DiaoTwoDef;
    //僵尸当前状态
    public float walkSpeed;
    public int walkAnim;//行走动画，0，1
    /// <summary>
    /// zhuangtai 0 is normal. 1 blocks eating and changes TakeDamage, so Ids 4 and 5 ignore damage
    /// and others take 1 per hit. 2 lets Ids 4 and 5 vault on their next plant contact.
    /// </summary>
    public int zhuangtai;
    /// <summary>
    /// shijian is the total vault time, split into seven equal waits; juli is how far left the
    /// zombie is moved when it lands.
    /// </summary>
    public float shijian, juli;
    /// <summary>
    /// Set while the object is tagged daijiZombie and Update only plays idle animations.
    /// </summary>
    public bool daiji;

    //僵尸受伤
    public void TakeDamage(int damage, int damageState)
    {
        // Reductions come first, then the difficulty doubling, then the whole hit goes into the
        // first layer that still has HP. Leftover damage does not spill over: oneDefHp 10 hit by
        // 30 ends at -20 with ZombieHp untouched. Ids 4 and 5 take nothing while zhuangtai is 1,
        // as during a vault.
        if (zhuangtai == 1)
        {
            if (Id == 4 || Id == 5)
            {
                return;
            }
        }
        // Any other zombie with zhuangtai 1 takes exactly 1 per hit.
        if (zhuangtai == 1)
        {
            damage = 1;
        }
        //僵尸无敌
        if (WudiTime > 0 && damage <= 20000)
        {
            // Only hits of 20000 or less are reduced; larger ones keep their full value.
            damage = 1;
        }
        //困难难度
        string savePath = System.IO.Path.Combine(Application.persistentDataPath, "save.json");
        // The save file is read and parsed on every hit; if it is missing, ReadAllText throws
        // before any HP changes.
        string json = System.IO.File.ReadAllText(savePath);
        GameStart.GameData data = JsonUtility.FromJson<GameStart.GameData>(json);
        int Difficulty = data.Difficulty;
        // Difficulty 1 doubles after the reductions, so a hit cut to 1 lands as 2, and a 20
        // becomes 40.
        if (Difficulty == 1)
        {
            damage += damage;
        }
        //伤害逻辑
        if (twoDefHp > 0 && damageState != 1)
        {
            // damageState 1, used by the poison tick, skips the second defense and goes to the
            // first defense or the body.
            fangju2.GetComponent<PlantMaterial>().StartFlash();
            twoDefHp -= damage;
        }
        else
        {
            if (oneDefHp > 0)
            {
                // The body flashes together with the first defense, whereas a second-defense hit
                // flashes only that defense.
                fangju1.GetComponent<PlantMaterial>().StartFlash();
                gameObject.GetComponent<PlantMaterial>().StartFlash();
                oneDefHp -= damage;
            }
            else
            {
                gameObject.GetComponent<PlantMaterial>().StartFlash();
                ZombieHp -= damage;
            }
        }
    }
    #region 僵尸初始化
    /// <summary>
    /// shortNutNumber and walkAnim each come out as 0 or 1, because the int Random.Range excludes
    /// its max, and walkSpeed is a float range chosen by Id. The Animator speed is set to
    /// walkSpeed, and Update and ExitEat go back to walkSpeed after eating or slowing ends.
    /// </summary>
    void Start()
    {
        shortNutNumber = Random.Range(0, 2);
        // Starting at 0.56 makes the first flash and chomp come 0.04 s after contact begins (0.6 -
        // 0.56).
        eatTime2 = 0.56f;
        Animator movingAnimator = gameObject.GetComponent<Animator>();
        walkAnim = Random.Range(0, 2);
        walkSpeed = Random.Range(1f, 1.3f);
        if (Id == 3)
        {
            walkSpeed = Random.Range(3.6f, 3.8f);
        }
        if (Id == 4)
        {
            walkSpeed = Random.Range(2.8f, 2.9f);
        }
        if (Id == 5)
        {
            walkSpeed = Random.Range(4.3f, 4.5f);
        }
        if (Id == 9 || Id == 10)
        {
            walkSpeed = Random.Range(2.2f, 2.3f);
        }
        //播放随机行走
        if (walkAnim == 0 && Id != 4)
        {
            // Id 4 gets neither walk clip; Id 5 plays a walk clip here and is then switched to
            // anim_run below.
            movingAnimator.Play("anim_walk");
            movingAnimator.speed = walkSpeed;
        }
        if (walkAnim == 1 && Id != 4)
        {
            movingAnimator.Play("anim_walk2");
            movingAnimator.speed = walkSpeed;
        }
        if (Id == 4 || Id == 5)
        {
            movingAnimator.Play("anim_run");
            movingAnimator.speed = walkSpeed;
        }
        // When guanqiaxuhao is 4 the zombie is 3.9 times faster, e.g. walkSpeed 1.2 becomes 4.68.
        // walkSpeed is updated too, so later restores keep the boost.
        if (First.guanqiaxuhao == 4)
        {
            movingAnimator.speed *= 3.9f;
            walkSpeed = movingAnimator.speed;
        }

        //随机删除舌头
        if (Random.Range(0, 4) <= 2)
        {
            // Random.Range(0, 4) gives 0 to 3, so these Ids lose the tongue three times in four.
            if (Id == 0 || Id == 1 ||Id==2|| Id == 3 || Id == 6)
            {
                Destroy(transform.Find("ZOMBIE_TONGUE").gameObject);
            }
        }
    }
    #endregion
    #region 僵尸事件
    /// <summary>
    /// Leaves eating, then freezes the Animator for 0.888 s. First contact needs an enabled
    /// Animator, so the zombie cannot start a new meal while stunned.
    /// </summary>
    public void xuanyun()//僵尸眩晕
    {
        ExitEat();
        StartCoroutine(yun05s());
    }
    //方法：设置僵尸行数
    public void SetLine(int line)
    {
        this.line = line;
    }
    // 方法：设置僵尸的SortingGroup排序值
    public void SetSortingOrder(int order)
    {
        // A higher sortingOrder draws all of this zombie's parts in front of lower ones.
        sortingGroup.sortingOrder = order;
    }
    #endregion

    //植物碰撞
    void OnCollisionStay(Collision collision)
    {
        // Runs each physics step while touching something. Only LivePlant objects with a Planting
        // component, a different shortNutNumber and the same row go on. The Id 4/5 vault and the
        // Id 3 charge are checked first and return early; otherwise the zombie either keeps eating
        // nowEat or starts eating this plant.
        Planting plant = null;
        if (collision.gameObject.tag == "LivePlant")
        {
            plant = collision.gameObject.GetComponent<Planting>();
        }
        if (plant == null)
        {
            return;
        }
        if (plant.shortNutNumber == shortNutNumber)
        {
            return;
        }
        //是同行并且能吃
        if (plant.Y != line)
        {
            return;
        }
        //撑杆跳
        if (collision.gameObject.tag == "LivePlant")
        {
            if (Id == 4 || Id == 5)
            {
                // Vaulting needs zhuangtai 2 and HP above the headless bound. Setting zhuangtai to
                // 1 stops eating and makes Ids 4 and 5 ignore damage until chenggan sets it back
                // to 0.
                if (zhuangtai == 2)
                {
                    if (ZombieHp > maxZombieHp * 0.277777f)
                    {
                        zhuangtai = 1;
                        Animator zombieAnimator = gameObject.GetComponent<Animator>();
                        zombieAnimator.speed = 1.35f;
                        zombieAnimator.CrossFade("anim_jump", 0.1f);
                        // Scaling Circle to zero hides it during the jump; chenggan restores its
                        // size on landing.
                        transform.Find("Circle").gameObject.transform.localScale = new Vector3(0, 0, 0);
                        StartCoroutine(chenggan());
                        return;
                    }
                }
            }
        }
        //雪橇车冲撞
        if (collision.gameObject.tag == "LivePlant" && Id == 3)
        {
            // The charge happens once: zombieChufa stays true, so later contacts fall through to
            // normal eating.
            if (zombieChufa == false)
            {
                if (ZombieHp > maxZombieHp * 0.277777f)
                {
                    // The Pow effect spawns one unit up and left of the zombie and is removed
                    // after 0.7 s.
                    GameObject effect = Resources.Load<GameObject>("效果/Pow");
                    Vector3 plantePos = transform.position;
                    plantePos.y += 1;
                    plantePos.x -= 1;
                    GameObject popEffect = Instantiate(effect, plantePos, Quaternion.identity);
                    Destroy(popEffect, 0.7f);
                    zombieChufa = true;
                    // The plant loses 500 HP in one blow, and the zombie drops back to normal
                    // walking speed.
                    plant.HP -= 500;
                    walkSpeed = Random.Range(1f, 1.3f);
                    gameObject.GetComponent<Animator>().speed = walkSpeed;
                    //僵尸头和身体
                    SpriteRenderer zombieHeadSprite = transform.Find("ZOMBIE_HEAD").gameObject.GetComponent<SpriteRenderer>();
                    SpriteRenderer zombieBodySprite = transform.Find("ZOMBIE_BODY").gameObject.GetComponent<SpriteRenderer>();
                    zombieHeadSprite.sprite = fjsh1;
                    zombieBodySprite.sprite = fjsh2;
                    return;
                }
            }
        }
        //正在吃
        if (nowEat == collision.gameObject && isPeng)
        {
            // A headless zombie never eats. For example, a max of 270 gives a bound of 74.9998, so
            // 75 HP still eats and 74 does not.
            if (ZombieHp > maxZombieHp * 0.277777f)
            {
                if (collision.gameObject.tag == "LivePlant")
                {
                    if (zhuangtai == 0)
                    {
                        // A plant with potHavePlant set is not eaten; isPeng is cleared without
                        // calling ExitEat.
                        if (plant.potHavePlant)
                        {
                            isPeng = false;
                            return;
                        }
                        // Zeroing Pengtime here keeps HuiWalk from ending the meal while contact
                        // lasts.
                        Pengtime = 0;
                        eatTime += Time.deltaTime;
                        eatTime2 += Time.deltaTime;
                        // eatt is the bite interval (4 HP per bite) and eatt2 the flash and sound
                        // interval; freezing or poison doubles both.
                        float eatt = 0.04f;
                        float eatt2 = 0.6f;
                        if (iceTime > 0 || DuTime > 0)
                        {
                            eatt = 0.08f;
                            eatt2 = 1.2f;
                        }
                        // Ids 7 and 8 without their second defense bite four times as often: every
                        // 0.01 s, or 0.02 s when slowed.
                        if (Id == 7 || Id == 8)
                        {
                            if (twoDefHp <= 0)
                            {
                                eatt = 0.01f;
                                eatt2 = 0.15f;
                                if (iceTime > 0 || DuTime > 0)
                                {
                                    eatt = 0.02f;
                                    eatt2 = 0.3f;
                                }
                            }
                        }
                        //吃，闪烁
                        if (eatTime >= eatt)
                        {
                            // A plant with zhuangTai 1 takes no bite. eatTime is not reset, so the
                            // bite is tried again on the next step.
                            plant = collision.gameObject.GetComponent<Planting>();
                            if (plant.zhuangTai == 1)
                            {
                                return;
                            }
                            plant.HP -= 4;
                            // Id 8 without its defense bites for 6, or 3 when slowed (4 + 2 - 3).
                            if (Id == 8 && twoDefHp <= 0)
                            {
                                plant.HP -= 2;
                                if (iceTime > 0 || DuTime > 0)
                                {
                                    plant.HP += 3;
                                }
                            }
                            eatTime = 0;
                        }
                        if (eatTime2 >= eatt2)
                        {
                            collision.gameObject.GetComponent<PlantMaterial>().StartFlash2();
                            eatTime2 = 0;
                            Planting DanaozhongPlant = collision.gameObject.GetComponent<Planting>();
                            // A new chomp sound is spawned only while 20 or fewer tagged ones
                            // exist; each is a copy of the scene's ausioPlayer object and is
                            // destroyed after 5 s.
                            if (GameObject.FindGameObjectsWithTag("ZombieEatAudio").Length <= 20)
                            {
                                // Random.Range(1, 3) returns 1 or 2, picking one of two chomp
                                // clips.
                                int yy = UnityEngine.Random.Range(1, 3);
                                GameObject audioPlayer = Object.Instantiate(GameObject.Find("ausioPlayer"), transform.position, Quaternion.identity);
                                audioPlayer.tag = "ZombieEatAudio";//音效
                                AudioClip yinxiao = Resources.Load<AudioClip>("音频/chomp"); // 资源必须放在 Resources/音频 目录
                                switch (yy)
                                {
                                    case 1:
                                        yinxiao = Resources.Load<AudioClip>("音频/chomp");
                                        break;
                                    case 2:
                                        yinxiao = Resources.Load<AudioClip>("音频/chomp2");
                                        break;
                                }
                                AudioSource audioSource = audioPlayer.GetComponent<AudioSource>();
                                audioSource.clip = yinxiao;
                                audioSource.Play();
                                Destroy(audioPlayer, 5f); // 5秒后销毁该物体
                            }
                            // Eating a plant with ID 2 hurts the zombie for 15 on each flash
                            // interval, e.g. every 0.6 s, or 1.2 s when slowed.
                            if (DanaozhongPlant.ID == 2)
                            {
                                TakeDamage(15, 0);
                            }
                        }
                    }
                }
            }
        }
        else
        {
            //第一次碰撞
            Animator huiAnimator = GetComponent<Animator>();
            // Eating starts only for a zombie above the headless bound, in zhuangtai 0 and not
            // already eating. The plant must not have potHavePlant set, and the Animator must be
            // enabled, which rules out a stunned zombie.
            if (collision.gameObject.tag == "LivePlant" && ZombieHp > maxZombieHp * 0.277777f && zhuangtai == 0 && !isPeng && !plant.potHavePlant && huiAnimator.enabled)
            {
                // nowEat remembers this plant, so later steps take the eating branch above.
                nowEat = collision.gameObject;
                Pengtime = 0;
                isPeng = true;
                Animator zombieAnimator = gameObject.GetComponent<Animator>();
                //报纸和报纸僵尸
                if (Id == 11 || Id == 12)
                {
                    // Ids 11 and 12 show their outer arm while eating with the second defense on;
                    // ExitEat hides it again.
                    if (twoDefHp > 0)
                    {
                        transform.Find("ZOMBIE_OUTERARM_UPPER").gameObject.SetActive(true);
                        transform.Find("ZOMBIE_OUTERARM_LOWER").gameObject.SetActive(true);
                    }
                }
                //非doge
                if (Id != 7 && Id != 8)
                {
                    zombieAnimator.CrossFade("anim_eat", 0.3f);
                }
                //普通状态
                if (Id == 7 || Id == 8)
                {
                    if (twoDefHp > 0)
                    {
                        zombieAnimator.CrossFade("anim_eat", 0.3f);
                    }
                }
                //doge无报纸状态
                if (Id == 7 || Id == 8)
                {
                    // Without the second defense, Ids 7 and 8 use the nopaper clip at speed 7 and
                    // return before the general eating speeds below.
                    if (twoDefHp <= 0)
                    {
                        zombieAnimator.CrossFade("anim_eat_nopaper", 0.1f);
                        zombieAnimator.speed = 7f;
                        return;
                    }
                }


                // Eating clip speed is 2.7 for most Ids and 1.9 for Ids 4 and 5; Id 5 gets 2.7
                // first and is then overwritten. Update's restores use the same values.
                if (Id != 4)
                {
                    zombieAnimator.speed = 2.7f;
                }
                if (Id == 4 || Id == 5)
                {
                    zombieAnimator.speed = 1.9f;
                }
            }
        }
    }
    #region 僵尸逻辑Update
    /// <summary>
    /// Status timers run first: freeze, poison and damage reduction. Then come the idle early-out,
    /// per-type extras, the eating timeout, defense breakage, headless drain and head loss, arm
    /// loss and finally death. Head loss sets falseDie before the death check, so a zombie knocked
    /// from above the bound to 0 HP can start dying in the same frame.
    /// </summary>
    void Update()
    {
        trueLiveTime += Time.deltaTime;
        //冰冻效果
        if (iceTime > 0 && DuTime <= 0)
        {
            // Freeze only counts down while no poison is active, since the poison block below sets
            // the same speeds and its own tint.
            iceTime -= Time.deltaTime;
            Animator movingAnimator = GetComponent<Animator>();
            // The freeze also ends early once HP falls below 20, restoring normal or eating speed
            // and white color.
            if (iceTime <= 0 || ZombieHp < 20)
            {
                // These restores match the speeds set on first contact: 2.7 or 1.9 while eating,
                // and 7 for Ids 7 and 8 without their defense.
                movingAnimator.speed = walkSpeed;
                if (isPeng)
                {
                    if (Id != 4)
                    {
                        movingAnimator.speed = 2.7f;
                    }
                    if (Id == 4 || Id == 5)
                    {
                        movingAnimator.speed = 1.9f;
                    }
                    //报纸僵尸没报纸
                    if (Id == 7 || Id == 8)
                    {
                        if (twoDefHp <= 0)
                        {
                            movingAnimator.speed = 7f;
                        }
                    }
                }
                iceTime = 0;
                Color colorfinal = new Color(1, 1, 1, 1);
                GetComponent<PlantMaterial>().SetColor(colorfinal);
                if (oneDefHp > 0)
                {
                    fangju1.GetComponent<PlantMaterial>().SetColor(colorfinal);
                }
            }
            // Still frozen: half walking speed, or 1.35 and 0.95 while eating (half of 2.7 and
            // 1.9), with a blue tint on the body and the first defense.
            if (iceTime > 0)
            {
                movingAnimator.speed = walkSpeed / 2;
                if (isPeng)
                {
                    if (Id != 4)
                    {
                        movingAnimator.speed = 1.35f;
                    }
                    if (Id == 4 || Id == 5)
                    {
                        movingAnimator.speed = 0.95f;
                    }
                }
                Color colorfinal = new Color(0, 0.5f, 1, 1);
                GetComponent<PlantMaterial>().SetColor(colorfinal);
                if (oneDefHp > 0)
                {
                    fangju1.GetComponent<PlantMaterial>().SetColor(colorfinal);
                }
            }
        }
        //中毒效果
        if (DuTime >= 0)
        {
            // A DuTime of exactly 0 still enters this block once, ends at once and is parked at
            // -1. A tick comes each time DuBoomTime passes 1 s: 15 damage through damageState 1,
            // which skips the second defense.
            DuBoomTime += Time.deltaTime;
            DuTime -= Time.deltaTime;
            Animator movingAnimator = GetComponent<Animator>();
            if (DuBoomTime > 1)
            {
                DuBoomTime = 0;
                TakeDamage(15, 1);
            }
            if (DuTime <= 0 || ZombieHp < 20)
            {
                movingAnimator.speed = walkSpeed;
                // Ending poison also clears iceTime, so a freeze does not resume after the poison
                // runs out. DuTime below zero ends the block, also when it ends early.
                iceTime = 0;
                DuTime = -1;
                Color colorfinal = new Color(1, 1, 1, 1);
                GetComponent<PlantMaterial>().SetColor(colorfinal);
                if (oneDefHp > 0)
                {
                    fangju1.GetComponent<PlantMaterial>().SetColor(colorfinal);
                }
            }
            // Still poisoned: the same halved speeds as freezing, with a pink tint.
            if (DuTime > 0)
            {
                movingAnimator.speed = walkSpeed / 2;
                if (isPeng)
                {
                    if (Id != 4)
                    {
                        movingAnimator.speed = 1.35f;
                    }
                    if (Id == 4 || Id == 5)
                    {
                        movingAnimator.speed = 0.95f;
                    }
                }
                Color colorfinal = new Color(1, 0.2f, 0.8f, 1);
                GetComponent<PlantMaterial>().SetColor(colorfinal);
                if (oneDefHp > 0)
                {
                    fangju1.GetComponent<PlantMaterial>().SetColor(colorfinal);
                }
            }
        }
        //削弱效果
        if (WudiTime > 0)
        {
            // An orange tint marks damage reduction; when it runs out the tint goes back to white.
            WudiTime -= Time.deltaTime;
            if (WudiTime <= 0)
            {
                WudiTime = 0;
                Color colorfinal2 = new Color(1, 1, 1, 1);
                GetComponent<PlantMaterial>().SetColor(colorfinal2);
                if (oneDefHp > 0)
                {
                    fangju1.GetComponent<PlantMaterial>().SetColor(colorfinal2);
                }
            }
            if (WudiTime > 0)
            {
                Color colorfinal2 = new Color(1, 0.75f, 0, 1);
                GetComponent<PlantMaterial>().SetColor(colorfinal2);
                if (oneDefHp > 0)
                {
                    fangju1.GetComponent<PlantMaterial>().SetColor(colorfinal2);
                }
            }
        }
        //待机效果
        if (tag == "daijiZombie")
        {
            // Idle-tagged zombies replay the idle clip every frame and return, so nothing below
            // runs: no eating timeout, defense breakage, head loss or death.
            Animator movingAnimator = gameObject.GetComponent<Animator>();
            if (walkAnim == 0)
            {
                movingAnimator.Play("anim_idle1");
                movingAnimator.speed = walkSpeed;
            }
            if (walkAnim == 1)
            {
                movingAnimator.Play("anim_idle2");
                movingAnimator.speed = walkSpeed;
            }
            daiji = true;
            if (Id == 4 || Id == 5)
            {
                // Ids 4 and 5 get a fresh random speed between 1 and 1.2 every frame while idle.
                movingAnimator.speed = Random.Range(1f, 1.2f);
            }
            return;
        }

        if (Id == 5)
        {
            // shewandou checks before it waits, so starting it each frame acts as a per-frame
            // check that fires a pea once shuxingTime passes 0.9 s.
            shuxingTime = shuxingTime + Time.deltaTime;
            StartCoroutine(shewandou());
        }
        //提供伤害缓冲
        if (Id == 12)
        {
            // An intact Id 12 shields every other Zombie-tagged object in its row at or right of
            // its own x by setting WudiTime to 0.33 each frame. The effect fades 0.33 s after the
            // shield breaks or the head is lost.
            if (!falseDie)
            {
                if (twoDefHp > 0)
                {
                    GameObject[] zombies = GameObject.FindGameObjectsWithTag("Zombie");
                    for (int i = 0; i < zombies.Length; i++)
                    {
                        Zombie zombie = zombies[i].GetComponent<Zombie>();
                        if (zombies[i].transform.position.x >= transform.position.x)
                        {
                            if (zombie.line == line)
                            {
                                if (zombies[i] != gameObject)
                                {
                                    zombie.WudiTime = 0.33f;
                                }
                            }
                        }
                    }
                }
            }
        }
        //僵尸碰撞
        if (isPeng)
        {
            // HuiWalk adds this frame's time to Pengtime and calls ExitEat once 0.093 s pass
            // without a contact zeroing it.
            if (ZombieHp > maxZombieHp * 0.277777f)
            {
                StartCoroutine(HuiWalk());
            }
        }

        //如果有二防,presence是存在的就赋值
        if (maxTwoDefHp > 0)
        {
            // The -2000 set on breaking fails this check, so the break runs once.
            if (twoDefHp > -1000)
            {
                SpriteRenderer fangjuSprite = fangju2.GetComponent<SpriteRenderer>();
                // With maxTwoDefHp 1100, 733 or below shows fjsh21 and 366 or below shows fjsh22;
                // the later check wins when both hold.
                if (twoDefHp <= maxTwoDefHp * 0.6666667f && twoDefHp > 0)
                {
                    fangjuSprite.sprite = fjsh21;
                }
                if (twoDefHp <= maxTwoDefHp * 0.33333334f && twoDefHp > 0)
                {
                    fangjuSprite.sprite = fjsh22;
                }
                //二防没了
                if (twoDefHp <= 0 || falseDie)
                {
                    // Losing the head (falseDie) also removes the second defense, even with HP
                    // left.
                    if (DiaoTwoDef == false && maxTwoDefHp != 0)
                    {
                        DiaoTwoDef = true;
                        twoDefHp = -2000;
                        //doge无帽
                        if (Id == 7 || Id == 8)
                        {
                            // The rip sound and the dubao sequence only happen while the head is
                            // still on.
                            if (!falseDie)
                            {
                                GameObject audioPlayer = Object.Instantiate(GameObject.Find("ausioPlayer"), transform.position, Quaternion.identity);
                                audioPlayer.tag = "ZombieAudio";//音效
                                AudioClip yinxiao = Resources.Load<AudioClip>("音频/newspaper_rip"); // 资源必须放在 Resources/音频 目录
                                AudioSource audioSource = audioPlayer.GetComponent<AudioSource>();
                                audioSource.clip = yinxiao;
                                audioSource.Play();
                                Destroy(audioPlayer, 5f); // 5秒后销毁该物体
                                StartCoroutine(dubao());
                            }
                        }
                        //扶梯报纸是没有webbing的
                        if (Id == 11 || Id == 12)
                        {
                            // Ids 11 and 12 swap the screen-door arm parts back to bare arms, and
                            // Id 12 also hides its particle effect.
                            if (Id == 12)
                            {
                                transform.Find("Particle System").gameObject.SetActive(false);
                            }
                            transform.Find("ZOMBIE_OUTERARM_UPPER").gameObject.SetActive(true);
                            transform.Find("ZOMBIE_OUTERARM_LOWER").gameObject.SetActive(true);
                            transform.Find("ZOMBIE_OUTERARM_HAND").gameObject.SetActive(true);
                            transform.Find("ZOMBIE_INNERARM_SCREENDOOR_HAND").gameObject.SetActive(false);
                            transform.Find("ZOMBIE_OUTERARM_SCREENDOOR").gameObject.SetActive(false);
                            transform.Find("ZOMBIE_INNERARM_SCREENDOOR").gameObject.SetActive(false);
                            transform.Find("ZOMBIE_INNERARM_HAND").gameObject.SetActive(true);
                            transform.Find("ZOMBIE_INNERARM_LOWER").gameObject.SetActive(true);
                            transform.Find("ZOMBIE_INNERARM_UPPER").gameObject.SetActive(true);
                        }
                        // The position is captured before Destroy, shifted slightly down, and the
                        // effect object lives for its duration plus 3 s.
                        Vector3 newVector = fangju2.transform.position;
                        Destroy(fangju2);
                        newVector.y = newVector.y - 0.04111f;
                        ParticleSystem effect2 = Instantiate(twoDefEffect, newVector, Quaternion.identity);
                        effect2.transform.Find("Square").eulerAngles = new Vector3(0, 0, 0);
                        effect2.Play();
                        Destroy(effect2.gameObject, effect2.main.duration + 3);
                    }
                }
            }
        }
        //如果有一防,presence是存在的就赋值
        if (maxOneDefHp > 0)
        {
            if (oneDefHp > -1000)
            {
                SpriteRenderer fangjuSprite = fangju1.GetComponent<SpriteRenderer>();
                // The same two-thirds and one-third stages as the second defense, using fjsh1 and
                // fjsh2.
                if (oneDefHp <= maxOneDefHp * 0.6666667f && oneDefHp > 0)
                {
                    fangjuSprite.sprite = fjsh1;
                }
                if (oneDefHp <= maxOneDefHp * 0.33333334f && oneDefHp > 0)
                {
                    fangjuSprite.sprite = fjsh2;
                }
                //一防没了
                if (oneDefHp <= 0)
                {
                    // Id 6 swaps to head2 and speed 5 on the frame its first defense breaks; the
                    // -2000 below keeps this from repeating.
                    if (Id == 6)
                    {
                        transform.Find("ZOMBIE_HEAD").gameObject.GetComponent<SpriteRenderer>().sprite = head2;
                        GetComponent<Animator>().speed = 5;
                        walkSpeed = 5;
                    }
                    if (DiaoOneDef == false && maxOneDefHp != 0)
                    {
                        oneDefHp = -2000;
                        DiaoOneDef = true;
                        //这里掉甲钢盔特效
                        Vector3 newVector = fangju1.transform.position;
                        Destroy(fangju1);
                        newVector.y = newVector.y - 0.04111f;
                        ParticleSystem effect = Instantiate(oneDefEffect, newVector, Quaternion.identity);
                        effect.transform.Find("Square").eulerAngles = new Vector3(0, 0, 0);
                        effect.Play();
                        Destroy(effect.gameObject, effect.main.duration + 3);
                    }
                }
            }
        }

        // Headless drain: 1 HP per 0.05 s, about 20 HP per second, so 74 HP takes about 3.7 s to
        // reach 0.
        if (falseDie && ZombieHp > 0)//持续掉血
        {
            liveTime += Time.deltaTime;
            if (liveTime >= 0.05f)
            {
                liveTime = 0;
                ZombieHp--;
            }
        }
        //僵尸失效
        if (ZombieHp <= maxZombieHp * 0.277777f && falseDie == false)
        {
            // Head loss comes at or below 27.7777% of max HP. Each Id branch below sets falseDie,
            // which keeps this block from running again and starts the drain above.
            GameObject audioPlayer = Object.Instantiate(GameObject.Find("ausioPlayer"), transform.position, Quaternion.identity);
            audioPlayer.tag = "ZombieAudio";//音效
            AudioClip yinxiao = Resources.Load<AudioClip>("音频/limbs_pop"); // 资源必须放在 Resources/音频 目录
            AudioSource audioSource = audioPlayer.GetComponent<AudioSource>();
            audioSource.clip = yinxiao;
            audioSource.Play();
            Destroy(audioPlayer, 5f); // 5秒后销毁该物体
            //足球
            if (Id == 9 || Id == 10)
            {
                // The zombie's own AudioSource is stopped, and the head effect spawns right of and
                // below the removed head.
                gameObject.GetComponent<AudioSource>().Stop();
                falseDie = true;
                GameObject zombieHead = transform.Find("ZOMBIE_FOOTBALL_HEAD").gameObject;
                Vector3 newVector = zombieHead.transform.position;
                Destroy(zombieHead);
                newVector.x += 0.3221111f;
                newVector.y -= 0.34111f;
                //这里存放头部特效
                ParticleSystem effect = Instantiate(headEffect, newVector, Quaternion.identity);
                effect.transform.Find("Square").eulerAngles = new Vector3(0, 0, 0);
                effect.Play();
                Destroy(effect.gameObject, effect.main.duration + 3);
                Destroy(transform.Find("ZOMBIE_HAIR").gameObject);
                Destroy(transform.Find("ZOMBIE_JAW").gameObject);
            }
            //base_J系列
            if (Id == 0 || Id == 1 || Id == 2 || Id == 3 || Id == 6 || Id == 11 || Id == 12)
            {
                gameObject.GetComponent<AudioSource>().Stop();
                falseDie = true;
                GameObject zombieHead = transform.Find("ZOMBIE_HEAD").gameObject;
                Vector3 newVector = zombieHead.transform.position;
                Destroy(zombieHead);
                newVector.x += 0.3221111f;
                newVector.y -= 0.34111f;
                //这里存放头部特效
                ParticleSystem effect = Instantiate(headEffect, newVector, Quaternion.identity);
                effect.transform.Find("Square").eulerAngles = new Vector3(0, 0, 0);
                effect.Play();
                Destroy(effect.gameObject, effect.main.duration + 3);
                // Id 12 also hides its particle effect when the head comes off.
                if (Id == 12)
                {
                    transform.Find("Particle System").gameObject.SetActive(false);
                }
                Destroy(transform.Find("ZOMBIE_HAIR").gameObject);
                Destroy(transform.Find("ZOMBIE_JAW").gameObject);
                // Start may already have destroyed the tongue, hence the null check.
                if (transform.Find("ZOMBIE_TONGUE") != null)
                {
                    Destroy(transform.Find("ZOMBIE_TONGUE").gameObject);
                }
            }
            //撑杆撑头掉
            if (Id == 4 || Id == 5)
            {
                gameObject.GetComponent<AudioSource>().Stop();
                falseDie = true;
                GameObject zombieHead = transform.Find("ZOMBIE_HEAD").gameObject;
                Vector3 newVector = zombieHead.transform.position;
                Destroy(zombieHead);
                newVector.x += 0.3221111f;
                newVector.y -= 0.34111f;
                //这里存放头部特效
                ParticleSystem effect = Instantiate(headEffect, newVector, Quaternion.identity);
                effect.transform.Find("Square").eulerAngles = new Vector3(0, 0, 0);
                effect.Play();
                Destroy(effect.gameObject, effect.main.duration + 3);
                Destroy(transform.Find("ZOMBIE_POLEVAULTER_INNERARM_UPPER").gameObject);
                Destroy(transform.Find("ZOMBIE_POLEVAULTER_INNERARM_LOWER").gameObject);
                Destroy(transform.Find("ZOMBIE_POLEVAULTER_INNERHAND").gameObject);
                Destroy(transform.Find("ZOMBIE_POLEVAULTER_POLE").gameObject);
                Destroy(transform.Find("ZOMBIE_POLEVAULTER_POLE2").gameObject);
                Destroy(transform.Find("ZOMBIE_POLEVAULTER_HAIR").gameObject);
                Destroy(transform.Find("ZOMBIE_JAW").gameObject);
            }
            //doge系列
            if (Id == 7 || Id == 8)
            {
                gameObject.GetComponent<AudioSource>().Stop();
                falseDie = true;
                GameObject zombieHead = transform.Find("ZOMBIE_HEAD").gameObject;
                Vector3 newVector = zombieHead.transform.position;
                Destroy(zombieHead);
                newVector.x += 0.3221111f;
                newVector.y -= 0.34111f;
                //这里存放头部特效
                ParticleSystem effect = Instantiate(headEffect, newVector, Quaternion.identity);
                effect.transform.Find("Square").eulerAngles = new Vector3(0, 0, 0);
                effect.Play();
                Destroy(effect.gameObject, effect.main.duration + 3);
                // With zhuangtai 2 the pole parts are removed along with the head.
                if (zhuangtai == 2)
                {
                    Destroy(transform.Find("AULTER_INNERHANDER_INNERHAND").gameObject);
                    Destroy(transform.Find("ZOMBIE_POLEVAULTER_POLE").gameObject);
                    Destroy(transform.Find("ZOMBIE_POLEVAULTER_POLE2").gameObject);
                    Destroy(transform.Find("ZOMBIE_POLEVAULTER_INNERARM_LOWER").gameObject);
                    Destroy(transform.Find("ZOMBIE_POLEVAULTER_INNERARM_UPPER").gameObject);
                }
                // Id 7 also loses its hair and hairpiece objects.
                if (Id == 7)
                {
                    Destroy(transform.Find("ZOMBIE_HAIR").gameObject);
                    Destroy(transform.Find("ZOMBIE_PAPER_HAIRPIECE").gameObject);
                }
                Destroy(transform.Find("ZOMBIE_PAPER_GLASSES").gameObject);
                Destroy(transform.Find("ZOMBIE_JAW").gameObject);
            }
        }
        //僵尸断臂
        if (ZombieHp <= maxZombieHp * 0.6666f)
        {
            // Arm loss comes at 66.66% of max, once via DiaoShou; e.g. max 270 gives 179.98, so it
            // happens at 179. Ids 9 and 10 only set the flag, and Ids 7, 8, 11 and 12 wait until
            // their second defense is gone.
            if (DiaoShou == false)
            {
                //足球
                if (Id == 9 || Id == 10)
                {
                    DiaoShou = true;
                }
                //base_J系
                if (Id == 0 || Id == 1 || Id == 2 || Id == 3 || Id == 6 || ((Id == 11 || Id == 12) && twoDefHp <= 0))
                {
                    DiaoShou = true;
                    GameObject audioPlayer = Object.Instantiate(GameObject.Find("ausioPlayer"), transform.position, Quaternion.identity);
                    audioPlayer.tag = "ZombieAudio";//音效
                    AudioClip yinxiao = Resources.Load<AudioClip>("音频/limbs_pop"); // 资源必须放在 Resources/音频 目录
                    AudioSource audioSource = audioPlayer.GetComponent<AudioSource>();
                    audioSource.clip = yinxiao;
                    audioSource.Play();
                    Destroy(audioPlayer, 5f); // 5秒后销毁该物体
                    Destroy(transform.Find("ZOMBIE_OUTERARM_HAND").gameObject);
                    Destroy(transform.Find("ZOMBIE_OUTERARM_HAND2").gameObject);
                    GameObject zombieHand = transform.Find("ZOMBIE_OUTERARM_LOWER").gameObject;
                    Vector3 newVector = zombieHand.transform.position;
                    Destroy(zombieHand);
                    //这里存放手部特效
                    ParticleSystem effect = Instantiate(handEffect, newVector, Quaternion.identity);
                    effect.transform.Find("Square").eulerAngles = new Vector3(0, 0, 0);
                    effect.Play();
                    Destroy(effect.gameObject, effect.main.duration + 3);
                    transform.Find("ZOMBIE_OUTERARM_UPPER").gameObject.GetComponent<SpriteRenderer>().sprite = duanshou;
                } //撑杆系
                if (Id == 4 || Id == 5)
                {
                    DiaoShou = true;
                    GameObject audioPlayer = Object.Instantiate(GameObject.Find("ausioPlayer"), transform.position, Quaternion.identity);
                    audioPlayer.tag = "ZombieAudio";//音效
                    AudioClip yinxiao = Resources.Load<AudioClip>("音频/limbs_pop"); // 资源必须放在 Resources/音频 目录
                    AudioSource audioSource = audioPlayer.GetComponent<AudioSource>();
                    audioSource.clip = yinxiao;
                    audioSource.Play();
                    Destroy(audioPlayer, 5f); // 5秒后销毁该物体
                    Destroy(transform.Find("ZOMBIE_OUTERARM_HAND").gameObject);
                    // Ids 4 and 5 find the lower arm under their own part name.
                    GameObject zombieHand = transform.Find("ZOMBIE_POLEVAULTER_OUTERARM_LOWER(Zombie_polevaulter_outerarm_lower)").gameObject;
                    Vector3 newVector = zombieHand.transform.position;
                    Destroy(zombieHand);
                    //这里存放手部特效
                    ParticleSystem effect = Instantiate(handEffect, newVector, Quaternion.identity);
                    effect.transform.Find("Square").eulerAngles = new Vector3(0, 0, 0);
                    effect.Play();
                    Destroy(effect.gameObject, effect.main.duration + 3);
                    transform.Find("ZOMBIE_POLEVAULTER_OUTERARM_UPPER").gameObject.GetComponent<SpriteRenderer>().sprite = duanshou;
                }
                //doge系列
                if (Id == 7 || Id == 8)
                {
                    if (twoDefHp <= 0)
                    {
                        DiaoShou = true;
                        GameObject audioPlayer = Object.Instantiate(GameObject.Find("ausioPlayer"), transform.position, Quaternion.identity);
                        audioPlayer.tag = "ZombieAudio";//音效
                        AudioClip yinxiao = Resources.Load<AudioClip>("音频/limbs_pop"); // 资源必须放在 Resources/音频 目录
                        AudioSource audioSource = audioPlayer.GetComponent<AudioSource>();
                        audioSource.clip = yinxiao;
                        audioSource.Play();
                        Destroy(audioPlayer, 5f); // 5秒后销毁该物体
                        Destroy(transform.Find("ZOMBIE_PAPER_HANDS3").gameObject);
                        GameObject zombieHand = transform.Find("ZOMBIE_PAPER_LEFTARM_LOWER").gameObject;
                        Vector3 newVector = zombieHand.transform.position;
                        Destroy(zombieHand);
                        //这里存放手部特效
                        ParticleSystem effect = Instantiate(handEffect, newVector, Quaternion.identity);
                        effect.transform.Find("Square").eulerAngles = new Vector3(0, 0, 0);
                        effect.Play();
                        Destroy(effect.gameObject, effect.main.duration + 3);
                        transform.Find("ZOMBIE_PAPER_LEFTARM_UPPER").gameObject.GetComponent<SpriteRenderer>().sprite = duanshou;
                    }
                }
            }
        }
        //僵尸死亡
        if (ZombieHp <= 0 && falseDie == true)
        {
            // Death needs 0 HP and the headless phase, and Die makes it run once. Retagging to
            // ZombieDie drops the object from Zombie tag searches, and Des destroys it after 3 s.
            if (Die)
                return;
            Die = true;
            Destroy(transform.Find("Circle").gameObject);
            gameObject.tag = "ZombieDie";
            Animator zombieAnimator = gameObject.GetComponent<Animator>();
            StartCoroutine(Des());
            // Random.Range(0, 2) picks one of two death clips, each with its own speed.
            int deathWho = UnityEngine.Random.Range(0, 2);
            if (deathWho == 0)
            {
                zombieAnimator.CrossFade("anim_death", 0.1f);
                zombieAnimator.speed = 2;
            }
            if (deathWho == 1)
            {
                zombieAnimator.CrossFade("anim_death2", 0.1f);
                zombieAnimator.speed = 1.7f;
            }
        }
    }

    #endregion

    #region 暂停吃
    /// <summary>
    /// Plays the walk clip at walkSpeed again, resets eatTime2 to 0.56 for the next contact, clears
    /// isPeng and stops the zombie's AudioSource. Ids 11 and 12 hide the outer arm shown on
    /// contact, and Ids 7 and 8 without their defense use the nopaper walk and return early.
    /// </summary>
    public void ExitEat()
    {
        Animator zombieAnimator = gameObject.GetComponent<Animator>();
        if (Id == 11 || Id == 12)
        {
            if (twoDefHp > 0)
            {
                transform.Find("ZOMBIE_OUTERARM_UPPER").gameObject.SetActive(false);
                transform.Find("ZOMBIE_OUTERARM_LOWER").gameObject.SetActive(false);
            }
        }
        //doge没盔甲
        if (Id == 7 || Id == 8)
        {
            if (twoDefHp <= 0)
            {
                zombieAnimator.CrossFade("anim_walk_nopaper", 0.07f);
                zombieAnimator.speed = walkSpeed;
                eatTime2 = 0.56f;
                isPeng = false;
                gameObject.GetComponent<AudioSource>().Stop();
                return;
            }
        }
        if (walkAnim == 0)
        {
            zombieAnimator.CrossFade("anim_walk", 0.07f);
            zombieAnimator.speed = walkSpeed;
        }
        if (walkAnim == 1)
        {
            zombieAnimator.CrossFade("anim_walk2", 0.07f);
            zombieAnimator.speed = walkSpeed;
        }
        eatTime2 = 0.56f;
        isPeng = false;
        gameObject.GetComponent<AudioSource>().Stop();
    }
    #endregion
    #region 恢复行走协程
    /// <summary>
    /// All the work happens on the call itself, before the yield; the 0.1 s wait only keeps the
    /// coroutine alive briefly. Pengtime builds up across frames because OnCollisionStay zeroes it
    /// only while contact lasts.
    /// </summary>
    IEnumerator HuiWalk()
    {
        if (isPeng == true)
        {
            Pengtime += Time.deltaTime;
            if (Pengtime >= 0.093f)
            {
                ExitEat();
            }
        }
        yield return new WaitForSeconds(0.1f);
    }
    #endregion
    #region 死亡销毁协程
    /// <summary>
    /// Lets the death clip play for 3 s before the object is destroyed.
    /// </summary>
    IEnumerator Des()
    {
        yield return new WaitForSeconds(3f);
        Destroy(gameObject);
    }
    #endregion
    #region 眩晕僵尸协程
    IEnumerator yun05s()
    {
        Animator am = gameObject.GetComponent<Animator>();
        am.enabled = false;
        yield return new WaitForSeconds(0.888f);
        am.enabled = true;
    }
    #endregion
    #region 撑杆跳协程
    /// <summary>
    /// Seven equal waits of shijian / 7 make up the vault; shijian 1.4 gives 0.2 s steps, the sound
    /// at 0.4 s and landing at 1.4 s. On landing Circle gets its size back, the zombie moves juli
    /// to the left and walks at 1.1, and zhuangtai 0 ends its damage immunity and allows eating
    /// again.
    /// </summary>
    IEnumerator chenggan()
    {
        //撑杆
        yield return new WaitForSeconds(shijian / 7);
        //落地
        yield return new WaitForSeconds(shijian / 7);
        GameObject audioPlayer = Object.Instantiate(GameObject.Find("ausioPlayer"), transform.position, Quaternion.identity);
        audioPlayer.tag = "ZombieAudio";//音效
        AudioClip yinxiao = Resources.Load<AudioClip>("音频/polevault"); // 资源必须放在 Resources/音频 目录
        AudioSource audioSource = audioPlayer.GetComponent<AudioSource>();
        audioSource.clip = yinxiao;
        audioSource.Play();
        Destroy(audioPlayer, 5f); // 5秒后销毁该物体
        yield return new WaitForSeconds(shijian / 7);
        //走
        yield return new WaitForSeconds(shijian / 7);
        yield return new WaitForSeconds(shijian / 7);
        yield return new WaitForSeconds(shijian / 7);
        yield return new WaitForSeconds(shijian / 7);
        transform.Find("Circle").gameObject.transform.localScale = new Vector3(0.5604922f, 0.2540468f, 0);
        transform.position = new Vector3(transform.position.x - juli, transform.position.y, transform.position.z);
        Animator am = gameObject.GetComponent<Animator>();
        walkSpeed = 1.1f;
        am.speed = 1.1f;
        zhuangtai = 0;
        am.Play("anim_walk");
    }
    #endregion
    #region 射豌豆协程
    /// <summary>
    /// A pea fires only after 0.9 s have built up, while the arm is attached and zhuangtai is not
    /// 1. It spawns left of and above the zombie and gets this row through zidan.Line.
    /// </summary>
    IEnumerator shewandou()
    {
        if (shuxingTime > 0.9f)
        {
            if (!DiaoShou)
            {
                if (zhuangtai != 1)
                {
                    shuxingTime = 0;
                    Vector3 newPos = gameObject.transform.position;
                    newPos.x += -0.3f;
                    newPos.y += 0.47411f;
                    GameObject NewObject = Instantiate(pea, newPos, Quaternion.identity);
                    NewObject.GetComponent<zidan>().Line = line;
                }
            }
        }
        yield return new WaitForSeconds(0.1f);
    }
    #endregion
    #region doge失去报纸
    /// <summary>
    /// Runs after the second defense breaks: eating stops, and zhuangtai 1 blocks eating and limits
    /// hits to 1 for the 2.33 s gasp. If the head is lost meanwhile it stops there; otherwise a
    /// random roar plays and the zombie returns to zhuangtai 0, the nopaper walk at speed 7 and
    /// head2.
    /// </summary>
    IEnumerator dubao()
    {
        eatTime = 0;
        eatTime2 = 0;
        isPeng = false;
        Animator am = GetComponent<Animator>();
        if (ZombieHp > 0)
        {
            am.CrossFade("anim_gasp", 0);
        }
        am.speed = 0.4f;
        zhuangtai = 1;
        yield return new WaitForSeconds(2.33f);
        if (falseDie)
        {
            // Returning here leaves zhuangtai at 1.
            yield break;
        }
        int ran = UnityEngine.Random.Range(0, 2);
        if (ran == 0)
        {
            GameObject audioPlayer = Object.Instantiate(GameObject.Find("ausioPlayer"), transform.position, Quaternion.identity);
            audioPlayer.tag = "ZombieAudio";//音效
            AudioClip yinxiao = Resources.Load<AudioClip>("音频/newspaper_rarrgh2"); // 资源必须放在 Resources/音频 目录
            AudioSource audioSource = audioPlayer.GetComponent<AudioSource>();
            audioSource.clip = yinxiao;
            audioSource.Play();
            Destroy(audioPlayer, 5f); // 5秒后销毁该物体
        }
        if (ran == 1)
        {
            GameObject audioPlayer = Object.Instantiate(GameObject.Find("ausioPlayer"), transform.position, Quaternion.identity);
            audioPlayer.tag = "ZombieAudio";//音效
            AudioClip yinxiao = Resources.Load<AudioClip>("音频/newspaper_rarrgh"); // 资源必须放在 Resources/音频 目录
            AudioSource audioSource = audioPlayer.GetComponent<AudioSource>();
            audioSource.clip = yinxiao;
            audioSource.Play();
            Destroy(audioPlayer, 5f); // 5秒后销毁该物体
        }

        zhuangtai = 0;
        am.Play("anim_walk_nopaper");
        am.speed = 7;
        walkSpeed = 7;
        transform.Find("ZOMBIE_HEAD").gameObject.GetComponent<SpriteRenderer>().sprite = head2;
    }
    #endregion
}
