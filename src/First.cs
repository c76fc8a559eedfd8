/*
 * Runs one level scene from the camera object. Start reads the save file for tablet layout, sets
 * up the board and sunlight, shows idle preview zombies off to the right, and starts the Kaiju
 * opening coroutine. Kaiju pans the camera and either fills the card tray with a preset hand
 * (teshuState 1 to 5) or slides in the card chooser. Once gameState is 2, Update drops sunlight,
 * launches waves spent from the zombieChuguai weight budgets, moves the progress bar, starts the
 * final-wave banner and shows the trophy when the last wave is cleared. Most of this state lives
 * in static fields.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using DG.Tweening;
using UnityEngine;

public class First : MonoBehaviour
{


    /// <summary>
    /// isLast is set when the final wave is launched and stops later triggers from spawning;
    /// isLast2 is set one step earlier and stops further progress-bar updates.
    /// </summary>
    private bool isLast;
    private bool isLast2;

    /// <summary>
    /// Holds the trophy move tween that Update starts on a win.
    /// </summary>
    public static DG.Tweening.Tween moveTween;

    public static int cardID;
    public static int xiyoudu;
    public GameObject ziwuti1;
    public GameObject ziwuti2;
    public GameObject ziwuti3;
    public GameObject ziwuti4;
    public GameObject ziwuti5;
    public GameObject ziwuti6;
    public GameObject ziwuti7;
    public GameObject ziwuti8;
    public GameObject ziwuti9;
    public GameObject ziwuti10;

    public GameObject gm3;

    public int Sun;
    public TMPro.TMP_Text SunText;

    public GameObject jindutiao;

    public GameObject jindutiao2;

    public GameObject[] plantId;

    public GameObject nowBG;


    public float liveTime;
    public float sunTime;
    public float shangWellen;
    /// <summary>
    /// Row used by the previous spawned zombie, so the next spawn picks a different row.
    /// </summary>
    public int shangLine;

    public Sprite[] bgg;

    public int wellen;
    /// <summary>
    /// Weight budget for each wave, indexed by wellen; its length is the number of waves.
    /// </summary>
    public static int[] zombieChuguai;

    /// <summary>
    /// Indexes into zombies that this level may spawn, used both for the preview line-up and for
    /// waves.
    /// </summary>
    public static int[] chuguaiZombies;
    public GameObject[] zombies;

    public static int teshuState;
    public static int BG;

    public static int guanqiaxuhao;

    public static float jiasubeishu;

    public static int gameState;
    public static int nowGezi;

    public static bool zuobi;

    public GameObject[] anniuGroup;

    public float duration;
    public float magnitude;
    public GameObject kacao;

    public GameObject xuanka;

    public GameObject xuankaanniu;

    /// <summary>
    /// Seconds of liveTime before the next wave is forced: 13 for the first wave, then a random 32
    /// to 45.
    /// </summary>
    public float nextWellen;
    /// <summary>
    /// Remaining share of total zombie HP, from 0 to 1; a value below 0.43 triggers the next wave
    /// early.
    /// </summary>
    public float baifenbi;

    public float allZombieHp;
    public float allZombieMaxHp;

    public bool isWin;

    public GameObject qzys;
    public GameObject qzys2;

    public int[] lineZombieCount = new int[5]; // 用于记录每条轨道的僵尸数（标记用）

    private Vector3 _originalPos;

    public int GetRandomRow()
    {
        // Seeds a new System.Random from a fresh Guid hash on every call and returns a row from 0
        // to 4 inclusive.
        return new System.Random(Guid.NewGuid().GetHashCode()).Next(0, 5);
    }


    /// <summary>
    /// Shakes the Camera on this object, then puts it back at the local position saved in Start and
    /// kills any tweens left on the transform.
    /// </summary>
    public void StartShake(float dura, float man, int vibrato)
    {
        gameObject.GetComponent<Camera>().DOShakePosition(dura, man, vibrato)
            .OnComplete(() =>
            {
                transform.localPosition = _originalPos;
                transform.DOKill();
            });
    }

    /// <summary>
    /// Maps a plant ID straight to its prefab in plantId; IDs outside the array throw.
    /// </summary>
    public GameObject IDTakePlant(int ID)
    {
        return plantId[ID];
    }

    void Start()
    {
        // The save file has to exist already; ReadAllText throws if it does not.
        string json = File.ReadAllText(Path.Combine(Application.persistentDataPath, "save.json"));
        GameStart.GameData data = JsonUtility.FromJson<GameStart.GameData>(json);
        if (data.pingban)
        {
            // Tablet layout: a larger camera size, with fixed scales and positions for the HUD
            // objects.
            Camera.main.orthographicSize = 5.8f;

            ziwuti3.transform.localScale = new Vector3(0.0123f, 0.0123f, 0.7626327f);
            ziwuti1.transform.localScale = new Vector3(1.567234f, 1.567234f, 1.567234f);
            ziwuti4.transform.localPosition = new Vector3(-166.9f, -9.3f, 0);
            ziwuti7.transform.localPosition = new Vector3(7, 4.55f, 0);
            ziwuti8.transform.localPosition = new Vector3(7.03f, 4.59f, 0);
            ziwuti5.transform.localPosition = new Vector3(1.49f, -5.75f, 0);
            ziwuti6.transform.localPosition = new Vector3(6.27f, -5.75f, 0);
            ziwuti9.transform.localPosition = new Vector3(7.15f, -6.66f, 0);
        }


        Animator bodyAnimator = gm3.GetComponent<Animator>();
        bodyAnimator.Play("gen");
        Animator headAnimator = gm3.transform.Find("tou").GetChild(0).GetComponent<Animator>();
        headAnimator.Play("daiji");
        bodyAnimator.speed = 1;
        headAnimator.speed = 1f;

        nowBG.GetComponent<SpriteRenderer>().sprite = bgg[BG];

        if (BG == 2)
        {
            // On background 2, every cell in row 2 and every cell with geziX above 4 gets
            // PlantState 2.
            GameObject[] gezis = GameObject.FindGameObjectsWithTag("gezi");
            foreach (GameObject geziGb in gezis)
            {
                gezi gezi = geziGb.GetComponent<gezi>();
                if (gezi.geziY == 2)
                {
                    gezi.PlantState = 2;
                }

                if (gezi.geziX > 4)
                {
                    gezi.PlantState = 2;
                }
            }
        }


        if (!zuobi)
        {
            for (int i = 0; i < anniuGroup.Length; i++)
            {
                // Without zuobi, the button group is moved far off screen instead of being
                // disabled.
                anniuGroup[i].transform.position = new Vector3(999, 999, 999);
            }
        }

        shangWellen = 0;
        // Kaiju runs synchronously up to its first yield, so the save file is read again before
        // the opening delay.
        StartCoroutine(Kaiju());
        sunTime = 3.9f;

        {
            List<GameObject> daijiZombies = new List<GameObject>();

            // Makes 7 preview zombies. The first min(7, length) follow chuguaiZombies in order and
            // the rest are random picks; a random pick is always drawn first and then overwritten
            // while i is still in range.
            for (int i = 0; i < 7; i++)
            {
                int zombieIndex = chuguaiZombies[UnityEngine.Random.Range(0, chuguaiZombies.Length)];
                if (i < chuguaiZombies.Length)
                {
                    zombieIndex = chuguaiZombies[i];
                }
                // Random.Range(2.37f, -5f) with reversed bounds still returns a value between -5
                // and 2.37.
                Vector3 spawnPosition = new Vector3(UnityEngine.Random.Range(9.7f, 13.7f),
                    UnityEngine.Random.Range(2.37f, -5f), 0);
                GameObject newZombie = Instantiate(zombies[zombieIndex], spawnPosition, Quaternion.identity);
                newZombie.tag = "daijiZombie";
                daijiZombies.Add(newZombie);
            }

            // 按 Y 值从大到小排序
            daijiZombies.Sort((z1, z2) =>
            {
                int yCompare = z1.transform.position.y.CompareTo(z2.transform.position.y);
                if (yCompare != 0) return -yCompare; // 逆序
                return -z1.transform.position.x.CompareTo(z2.transform.position.x); // Y 相同则按 X 逆序排序
            });

            // 重新设置 sortingOrder
            for (int i = 0; i < daijiZombies.Count; i++)
            {
                // After the sort the highest zombie gets order 0, so lower zombies draw over
                // higher ones.
                daijiZombies[i].GetComponent<PlantMaterial>().SetSortingOrder(i);
            }
        }


        _originalPos = transform.localPosition; // 保存初始位置
        // The first wave fires after 13 seconds of play unless another trigger comes first.
        nextWellen = 13;

        Application.targetFrameRate = 120;
        QualitySettings.vSyncCount = 0;

        Sun = 50;

        // Levels 0, 1 and 2 start with 250 sunlight instead of 50.
        if (guanqiaxuhao == 0 || guanqiaxuhao == 1 || guanqiaxuhao == 2)
        {
            Sun = Sun + 200;
        }

        int[] wellenList = new int[] { 1, 1, 2, 4, 4, 6, 7, 9, 12 };
        wellen = 0;
        // wellen is 0 here, so targetValue is 0: the bar scales to 0 width and moves to x 0.72007,
        // which means it starts empty. The length of wellenList only serves as a divisor.
        float targetValue = (float)wellen / wellenList.Length;

        Vector3 pos = jindutiao.transform.localPosition;
        pos.x = 0.72007f * (1 - targetValue);

        jindutiao.transform.DOLocalMoveX(pos.x, 5f).SetEase(Ease.InQuad)
            .OnComplete(() => { jindutiao.transform.DOKill(); });

        jindutiao.transform.DOScaleX(targetValue, 5f).SetEase(Ease.InQuad)
            .OnComplete(() => { jindutiao.transform.DOKill(); });
    }

    void Update()
    {
        SunText.SetText(Sun.ToString());

        // Only gameState 2, named playing in the enum below, advances timers, sunlight and waves.
        if (gameState != 2)
        {
            return;
        }

        shangWellen = shangWellen + Time.deltaTime;
        if (shangWellen > 0.02f)
        {
            shangWellen = 0;
        }

        sunTime = sunTime + Time.deltaTime;
        // Sky sunlight falls every 8.9 seconds, only on background 0 and never on level 9, at a
        // random x between -4.75 and 7.15.
        if (sunTime > 8.9f && BG == 0 && guanqiaxuhao != 9)
        {
            sunTime = 0;

            GameObject sun = Resources.Load<GameObject>("植物预设体/阳光");
            Instantiate(sun, new Vector3(UnityEngine.Random.Range(-4.75f, 7.15f), 4.48f, 0),
                Quaternion.identity);
        }

        liveTime = liveTime + Time.deltaTime;


        {
            baifenbi = 1;
            // Totals the current and maximum HP of every object tagged Zombie. With none alive
            // both sums are 0 and the ratio is not a number, so the 0.43 test fails and the
            // allZombieMaxHp test below handles that case.
            GameObject[] zombieObjects = GameObject.FindGameObjectsWithTag("Zombie");
            if (zombies != null)
            {
                allZombieHp = 0;
                allZombieMaxHp = 0;
                for (int i = 0; i < zombieObjects.Length; i++)
                {
                    Zombie zombie = zombieObjects[i].GetComponent<Zombie>();
                    allZombieHp = allZombieHp + zombie.ZombieHp;
                    allZombieMaxHp = allZombieMaxHp + zombie.maxZombieHp;
                }

                baifenbi = allZombieHp / allZombieMaxHp;
            }

            if (zombieObjects == null)
            {
                baifenbi = 0;
            }


            // Next wave when the timer runs out, when living zombies have under 43% of their HP
            // left (for example 400 of 1000 gives 0.4), or when the field is empty after the first
            // wave.
            if (liveTime >= nextWellen || baifenbi < 0.43f || ((allZombieMaxHp == 0) && wellen != 0))
            {
                // Bar target after this wave. With 10 waves and wellen 3 it is 0.4, so the bar
                // scales to 0.4 and moves to x = 0.72007 × 0.6 ≈ 0.432.
                float targetValue = (float)(wellen + 1) / zombieChuguai.Length; // 计算新的目标数值
                if (wellen <= (zombieChuguai.Length) && !isLast2)
                {
                    // Launching the last wave fills the bar to 1, and the isLast2 flag then
                    // freezes it.
                    if (wellen == (zombieChuguai.Length - 1))
                    {
                        isLast2 = true;
                    }

                    // Kills the running bar tweens first, so the new move and scale do not fight
                    // the old ones.
                    jindutiao.transform.DOKill();
                    Vector3 pos = jindutiao.transform.localPosition;
                    pos.x = 0.72007f * (1 - targetValue);

                    jindutiao.transform.DOLocalMoveX(pos.x, 5f).SetEase(Ease.InQuad)
                        .OnComplete(() => { jindutiao.transform.DOKill(); });

                    jindutiao.transform.DOScaleX(targetValue, 5f).SetEase(Ease.InQuad)
                        .OnComplete(() => { jindutiao.transform.DOKill(); });
                }


                // The arrival sound plays only when the first wave is launched.
                if (wellen == 0)
                {
                    GameObject yinxiao = GameObject.Find("yinxiao");
                    AudioClip aud = Resources.Load<AudioClip>("音频/僵尸来了");
                    AudioSource aus = yinxiao.GetComponent<AudioSource>();
                    aus.clip = aud;
                    aus.Play();
                }

                // Win: all waves have been launched and no zombie HP is left. isWin makes the
                // trophy fade in and fly to (0.1, -0.32) over 2 seconds only once.
                if (wellen >= (zombieChuguai.Length) && allZombieHp == 0 && !isWin)
                {
                    isWin = true;
                    GameObject jiangbei = GameObject.Find("trophy_hi_res");
                    Wins wins = jiangbei.GetComponent<Wins>();
                    wins.liveTime = 0;
                    SpriteRenderer s = jiangbei.GetComponent<SpriteRenderer>();
                    Color c = s.color;
                    c.a = 1;
                    s.color = c;

                    Vector3 targetPos = new Vector3(0.1f, -0.32f, 0);
                    moveTween = jiangbei.transform.DOLocalMove(targetPos, 2f).SetEase(Ease.InQuad)
                        .OnComplete(() => { jiangbei.transform.DOKill(); });

                    return;
                }

                // After the final wave, later triggers do nothing until the win check above
                // passes.
                if (wellen >= (zombieChuguai.Length) && isLast)
                {
                    return;
                }

                if (wellen == (zombieChuguai.Length - 1))
                {
                    isLast = true;
                    StartCoroutine(zuihouyibo());
                }


                liveTime = 0;
                int zombieWeight = 1;
                // Waves past the end of zombieChuguai get a budget of 1.
                if (wellen < zombieChuguai.Length)
                {
                    zombieWeight = zombieChuguai[wellen];
                }

                string json = File.ReadAllText(Path.Combine(Application.persistentDataPath, "save.json"));
                GameStart.GameData data = JsonUtility.FromJson<GameStart.GameData>(json);

                // Difficulty 2 triples every wave budget.
                if (data.Difficulty == 2)
                {
                    zombieWeight = zombieWeight * 3;
                }

                // Spends the budget on random zombie types. A type whose chuguaiquanzhong is
                // larger than what is left is destroyed and another is drawn. For example, a
                // budget of 3 might take a weight-2 zombie, reject another weight-2, then take a
                // weight-1.
                while (zombieWeight > 0)
                {
                    int zombieIndex = chuguaiZombies[UnityEngine.Random.Range(0, chuguaiZombies.Length)];
                    GameObject newZombie = Instantiate(zombies[zombieIndex], new Vector3(), Quaternion.identity);
                    Zombie newZombieScript = newZombie.GetComponent<Zombie>();

                    if (zombieWeight - newZombieScript.chuguaiquanzhong < 0)
                    {
                        Destroy(newZombie);
                    }

                    else
                    {
                        zombieWeight = zombieWeight - newZombieScript.chuguaiquanzhong;

                        int i = GetRandomRow();
                        // Rerolls until the row differs from the previous spawn's row, so two
                        // spawns in a row never share a lane.
                        while (shangLine == i)
                        {
                            i = UnityEngine.Random.Range(0, 5);
                        }

                        lineZombieCount[i]++;

                        shangLine = i;


                        newZombieScript.SetLine(i);


                        // Groups sorting orders by row with odd hundreds, and later spawns in a
                        // row draw on top: the third zombie in row 2 gets (2·2+1)·100+3 = 503.
                        newZombieScript.SetSortingOrder((2 * i + 1) * 100 +
                                                          lineZombieCount[i]);


                        newZombieScript.speed = 0;
                        // The Y centre of each of the five lanes; the 1.92 default is replaced in
                        // every case from 0 to 4.
                        float laneY = 1.92f;
                        switch (i)
                        {
                            case 0:
                                laneY = 2.22f;
                                break;

                            case 1:
                                laneY = 0.5f;
                                break;

                            case 2:
                                laneY = -1.4f;
                                break;

                            case 3:
                                laneY = -2.9f;
                                break;

                            case 4:
                                laneY = -4.7f;
                                break;
                        }

                        newZombie.transform.position = new Vector3(UnityEngine.Random.Range(9.8f, 11), laneY,
                            0);
                    }
                }

                wellen++;
                // Later waves come every 32 to 45 seconds unless the HP or empty-field triggers
                // fire first.
                nextWellen = UnityEngine.Random.Range(32f, 45f);
            }
        }
    }

    IEnumerator Kaiju()
    {
        string json = File.ReadAllText(Path.Combine(Application.persistentDataPath, "save.json"));
        GameStart.GameData data = JsonUtility.FromJson<GameStart.GameData>(json);

        // Waits 1.2 seconds, then pans the camera to x 6.6 over 2.7 seconds and waits for the pan
        // to finish.
        yield return new WaitForSeconds(1.2f);
        transform.DOLocalMoveX(6.6f, 2.7f).SetEase(Ease.OutCubic);
        yield return new WaitForSeconds(2.7f);
        if (teshuState != 0)
        {
            if (teshuState == 1)
            {
                // Preset hand 1: 1500 sunlight and all 8 slots filled with card 25. Each card is
                // parented to the slot named by its index, snapped to the slot centre, marked
                // cardState 1 and given its slot index as xifenID.
                Sun = 1500;
                for (int i = 0; i < 8; i++)
                {
                    GameObject[] cards = GameObject.Find("CanvasCard").GetComponent<guanqiaStart>().cards;
                    GameObject cardSlot = GameObject.Find("选卡格 (" + i + ")");
                    GameObject card = Instantiate(cards[25], transform.position, transform.rotation);
                    card.transform.SetParent(cardSlot.transform, true);
                    card.transform.DOLocalMove(Vector3.zero, 0).SetEase(Ease.OutCirc)
                        .OnComplete(() => { transform.DOKill(); });
                    card.transform.localScale = new Vector3(1.029246f, 0.7490278f, 0.008400473f);
                    card.GetComponent<CardClick>().cardState = 1;
                    card.GetComponent<Cardproperties>().xifenID = i;
                }
            }

            if (teshuState == 2)
            {
                Sun = 100;
                // Preset hand 2: 100 sunlight and a fixed 8-card list.
                int[] cardIds = { 1, 1, 2, 2, 2, 30, 30, 23 };
                for (int i = 0; i < 8; i++)
                {
                    GameObject[] cards = GameObject.Find("CanvasCard").GetComponent<guanqiaStart>().cards;
                    GameObject cardSlot = GameObject.Find("选卡格 (" + i + ")");
                    GameObject card = Instantiate(cards[cardIds[i]], transform.position, transform.rotation);
                    card.transform.SetParent(cardSlot.transform, true);
                    card.transform.DOLocalMove(Vector3.zero, 0).SetEase(Ease.OutCirc)
                        .OnComplete(() => { transform.DOKill(); });
                    card.transform.localScale = new Vector3(1.029246f, 0.7490278f, 0.008400473f);
                    card.GetComponent<CardClick>().cardState = 1;
                    card.GetComponent<Cardproperties>().xifenID = i;
                }
            }

            if (teshuState == 3)
            {
                Sun = 100;
                // Preset hand 3: only slot 0 gets card 23.
                int[] cardIds = { 23 };
                for (int i = 0; i < 1; i++)
                {
                    GameObject[] cards = GameObject.Find("CanvasCard").GetComponent<guanqiaStart>().cards;
                    GameObject cardSlot = GameObject.Find("选卡格 (" + i + ")");
                    GameObject card = Instantiate(cards[cardIds[i]], transform.position, transform.rotation);
                    card.transform.SetParent(cardSlot.transform, true);
                    card.transform.DOLocalMove(Vector3.zero, 0).SetEase(Ease.OutCirc)
                        .OnComplete(() => { transform.DOKill(); });
                    card.transform.localScale = new Vector3(1.029246f, 0.7490278f, 0.008400473f);
                    card.GetComponent<CardClick>().cardState = 1;
                    card.GetComponent<Cardproperties>().xifenID = i;
                }
            }

            if (teshuState == 4)
            {
                // Preset 4: puts plant 38 on the board with effectively endless HP and no cards;
                // the loop below runs zero times and the tray is not moved in.
                GameObject newPlant = gezi.plantPlant(0, 2, 38, false);
                Planting planting = newPlant.GetComponent<Planting>();
                planting.shootTime = 1;
                planting.liveTime = 0.98f;
                planting.HP = 999999;
                planting.maxHP = 999999;

                Sun = 0;
                int[] cardIds = { 23 };
                for (int i = 0; i < 0; i++)
                {
                    GameObject[] cards = GameObject.Find("CanvasCard").GetComponent<guanqiaStart>().cards;
                    GameObject cardSlot = GameObject.Find("选卡格 (" + i + ")");
                    GameObject card = Instantiate(cards[cardIds[i]], transform.position, transform.rotation);
                    card.transform.SetParent(cardSlot.transform, true);
                    card.transform.DOLocalMove(Vector3.zero, 0).SetEase(Ease.OutCirc)
                        .OnComplete(() => { transform.DOKill(); });
                    card.transform.localScale = new Vector3(1.029246f, 0.7490278f, 0.008400473f);
                    card.GetComponent<CardClick>().cardState = 1;
                    card.GetComponent<Cardproperties>().xifenID = i;
                }
            }

            if (teshuState == 5)
            {
                Sun = 150;
                // Preset hand 5: 150 sunlight, with card 6 in the last three slots.
                int[] cardIds = { 1, 19, 11, 14, 23, 6, 6, 6 };
                for (int i = 0; i < 8; i++)
                {
                    GameObject[] cards = GameObject.Find("CanvasCard").GetComponent<guanqiaStart>().cards;
                    GameObject cardSlot = GameObject.Find("选卡格 (" + i + ")");
                    GameObject card = Instantiate(cards[cardIds[i]], transform.position, transform.rotation);
                    card.transform.SetParent(cardSlot.transform, true);

                    card.transform.DOLocalMove(Vector3.zero, 0).SetEase(Ease.OutCirc)
                        .OnComplete(() => { transform.DOKill(); });
                    card.transform.localScale = new Vector3(1.029246f, 0.7490278f, 0.008400473f);
                    card.GetComponent<CardClick>().cardState = 1;
                    card.GetComponent<Cardproperties>().xifenID = i;
                }
            }

            // Preset levels skip card choosing: gameState becomes 1, the tray slides in except on
            // preset 4, and after 1 second the seed chooser button's Like is called.
            gameState = 1;
            if (teshuState != 4)
            {
                kacao.transform.DOLocalMove(new Vector3(-3.07f, 4.039755f, 9.828633f), 0.8f)
                    .OnComplete(() => { kacao.transform.DOKill(); });
            }

            yield return new WaitForSeconds(1f);
            GameObject.Find("SeedChooser_Button").GetComponent<seedChooseBottom>().Like();
        }
        else
        {
            // Normal levels: the card tray, the chooser panel and its button slide in over 0.39
            // seconds, to positions set by the tablet layout flag.
            if (data.pingban)
            {
                kacao.transform.DOLocalMove(new Vector3(-1.7f, 4.59f, 9.828633f), 0.39f)
                    .OnComplete(() => { kacao.transform.DOKill(); });
                xuanka.transform.DOLocalMove(new Vector3(-3.25f, 0.65f, 9.828633f), 0.39f)
                    .OnComplete(() => { xuanka.transform.DOKill(); });
                xuankaanniu.transform.DOLocalMove(new Vector3(-3.3f, -2.68f, 9.828633f), 0.39f)
                    .OnComplete(() => { xuankaanniu.transform.DOKill(); });
            }

            if (!data.pingban)
            {
                kacao.transform.DOLocalMove(new Vector3(-3.07f, 4.039755f, 9.828633f), 0.39f)
                    .OnComplete(() => { kacao.transform.DOKill(); });
                xuanka.transform.DOLocalMove(new Vector3(-4.90849f, -0.93f, 9.828633f), 0.39f)
                    .OnComplete(() => { xuanka.transform.DOKill(); });
                xuankaanniu.transform.DOLocalMove(new Vector3(0.5732008f, -4.22621f, 9.828633f), 0.39f)
                    .OnComplete(() => { xuankaanniu.transform.DOKill(); });
            }
        }
    }

    /// <summary>
    /// Fades the FinalWave sprite in over 0.333 seconds, holds it for 2.9 seconds from the start,
    /// then fades it out.
    /// </summary>
    IEnumerator zuihouyibo()
    {
        GameObject finalWaveObj = GameObject.Find("FinalWave");
        SpriteRenderer finalWaveSprite = finalWaveObj.GetComponent<SpriteRenderer>();

        finalWaveSprite.DOFade(1f, 0.333f).SetEase(Ease.OutExpo).OnComplete(() => { finalWaveSprite.DOKill(); });
        yield return new WaitForSeconds(2.9f);

        finalWaveSprite.DOFade(0f, 0.333F).SetEase(Ease.OutExpo).OnComplete(() => { finalWaveSprite.DOKill(); });
    }
}

/// <summary>
/// Values of First.gameState that other scripts compare by name.
/// </summary>
public enum gameState
{
    /// <summary>
    /// Matches the value Update checks before running timers, sunlight and waves; Kaiju sets 1 for
    /// preset-hand levels.
    /// </summary>
    playing = 2
}
