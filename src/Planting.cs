using DG.Tweening;
using System.Collections;
using UnityEngine;

/// <summary>
/// Drives one plant on the board. ID selects the behaviour, X/Y are the grid column and row, and Y
/// is compared with Zombie.line for row targeting. While the object is tagged "Plating" it only
/// follows the mouse.
/// </summary>
public class Planting : MonoBehaviour
{
    public GameObject prefab;
    public int objectCount = 10;
    public float radius = 5f;

    private GameObject kami;

    private First main;

    public bool noSharkAndAudio;

    public ParticleSystem vanishEffect;
    public ParticleSystem vanishEffect2;
    public ParticleSystem vanishEffect3;
    public int zhuangTai;
    public int ID;
    public int X;
    public int Y;
    public bool potHavePlant;
    public bool plantHavePot;
    public int HP;
    public bool diai;
    public int plantState;
    public int cishu;
    public int cishu2;
    public int maxHP;
    public float Hpp;
    public float trueHpp;
    public float shootTime;
    private int liveFps;
    public float liveTime;
    public float liveTime2;
    public Sprite breakImage1;
    public Sprite breakImage2;
    public GameObject zidan;
    public GameObject zidan2;
    public GameObject zidan3;
    public int xifenID;
    public int shortNutNumber;
    private bool isStart;
    public bool isDanxiao;

    private void OnMouseDown()
    {
    }

    /// <summary>
    /// Potato mine detonation. It only fires once the mine is armed (zhuangTai == 2, set by
    /// potatoMine after about 16.8 s) and a Zombie-tagged collider is touching it.
    /// </summary>
    private void OnCollisionStay(Collision collision)
    {
        if (ID == 3 && collision.gameObject.tag == "Zombie" && zhuangTai == 2)
        {
            main.StartShake(0.6f, 0.15f, 13);
            GameObject mashed = Resources.Load<GameObject>("效果/PotatoMine_mashed");
            Vector3 position = transform.position;
            position.y -= 0.5f;
            // The mash effect cleans itself up after 2.666 s, which is presumably the length of
            // its animation.
            Destroy(Instantiate(mashed, position, Quaternion.identity), 2.666f);
            GameObject[] array = GameObject.FindGameObjectsWithTag("Zombie");
            for (int i = 0; i < array.Length; i++)
            {
                Zombie component = array[i].GetComponent<Zombie>();
                // The blast hits only zombies in the mine's row, from 0.7 units behind it to 1.5
                // units ahead of it.
                if (component.line == Y && array[i].transform.position.x < gameObject.transform.position.x + 1.5f && array[i].transform.position.x > gameObject.transform.position.x - 0.7f)
                {
                    // Combined body plus armour of 1800 or less is removed outright with no death
                    // animation. Anything above that takes a flat 1800 instead. The two checks are
                    // complementary, so each zombie gets exactly one branch.
                    if (component.ZombieHp + component.oneDefHp <= 1800)
                    {
                        Destroy(array[i]);
                    }
                    if (component.ZombieHp + component.oneDefHp > 1800)
                    {
                        component.TakeDamage(1800, 1);
                    }
                }
            }
            GameObject[] array2 = GameObject.FindGameObjectsWithTag("gezi");
            foreach (GameObject geziGb in array2)
            {
                gezi component2 = geziGb.GetComponent<gezi>();
                // The tile must be freed before the mine is destroyed so the cell can be planted
                // again. Non-short-circuit & gives the same result here because both sides are
                // plain comparisons.
                if (component2.geziX == X & component2.geziY == Y)
                {
                    component2.thisPlant = false;
                }
            }
            gameObject.GetComponent<AudioSource>().Play();
            Destroy(gameObject);
        }
    }

    /// <summary>
    /// Runs once per plant, including while it is still following the cursor. A sun timer that
    /// starts here keeps counting from placement time.
    /// </summary>
    private void Start()
    {
        // Only ID 30 keeps a random value of 0 or 1 (the upper bound is exclusive for ints). Every
        // other plant gets 99.
        shortNutNumber = Random.Range(0, 2);
        if (ID != 30)
        {
            shortNutNumber = 99;
        }
        trueHpp = 0f;
        zhuangTai = 0;
        // Fetching the camera's First component by object name means the scene must contain an
        // object called exactly "Main Camera" that carries a First.
        kami = GameObject.Find("Main Camera");
        main = kami.GetComponent<First>();
        // Sun producers fire when liveTime reaches 24 (see SunFlower). Starting at 22 makes the
        // first sun come about 2 s after planting, and every later one 24 s apart.
        if (ID == 1 || ID == 16 || ID == 19 || ID == 33)
        {
            liveTime = 22f;
        }
        // ID 32's interval is shootTime (see eyeTree), so this head start depends on the inspector
        // value of shootTime.
        if (ID == 32)
        {
            liveTime = 12f;
        }
    }

    private void Update()
    {
        // Plants raised onto a pot (IDs 4, 39, 30) drop 0.2 units and clear plantHavePot as soon
        // as no pot (ID 16, 17 or 41) is left on their tile. This runs once, because the flag is
        // cleared.
        if (plantHavePot)
        {
            if (ID == 4 || ID == 39 || ID == 30)
            {
                bool flag = false;
                GameObject[] plant = gezi.GetGeziPlant(X, Y);
                for (int i = 0; i < plant.Length; i++)
                {
                    if (plant[i] != null)
                    {
                        Planting component = plant[i].GetComponent<Planting>();
                        if (component.ID == 16 || component.ID == 17 || component.ID == 41)
                        {
                            flag = true;
                        }
                    }
                }
                if (!flag)
                {
                    Vector3 position = transform.position;
                    position.y -= 0.2f;
                    transform.position = position;
                    plantHavePot = false;
                }
            }
        }
        // Death handling for every kind. Object.Destroy is deferred to the end of the frame, so
        // the rest of Update, including this plant's behaviour switch, still runs once in the
        // frame it dies.
        if (HP <= 0)
        {
            GameObject[] array = GameObject.FindGameObjectsWithTag("gezi");
            foreach (GameObject geziGb in array)
            {
                gezi component = geziGb.GetComponent<gezi>();
                if (component.geziX == X && component.geziY == Y)
                {
                    component.thisPlant = false;
                }
            }
            // ID 12 explodes on death with the same 3x3 blast as the cherry-type plants.
            if (ID == 12)
            {
                Bomb3x3();
            }
            Destroy(gameObject);
        }
        // "Plating" marks a plant being dragged for placement. "PlatingCard" and "guanshang" are
        // inert display copies and get no behaviour. Every other tag runs the per-ID behaviour
        // below.
        if (gameObject.tag != "Plating")
        {
            if (gameObject.tag == "PlatingCard")
            {
                return;
            }
            if (gameObject.tag == "guanshang")
            {
                return;
            }
            // Several IDs share one routine and are told apart inside it by ID (shot type, sun
            // size, blast strength). An ID missing here does nothing each frame.
            switch (ID)
            {
                case 0:
                    PeaShooter();
                    break;
                case 1:
                    SunFlower();
                    break;
                case 2:
                    Nut();
                    break;
                case 3:
                    potatoMine();
                    break;
                case 4:
                    quanxiPea();
                    break;
                case 5:
                    Nut();
                    break;
                case 6:
                    PeaShooter();
                    break;
                case 7:
                    PeaShooter();
                    break;
                case 8:
                    PeaCher();
                    break;
                case 9:
                    PeaCherFour();
                    break;
                case 10:
                    Cherry();
                    break;
                case 11:
                    Poke();
                    break;
                case 12:
                    Nut();
                    break;
                case 13:
                    longshelan();
                    break;
                case 14:
                    xingxingguo();
                    break;
                case 15:
                    maoweicao();
                    break;
                case 16:
                    SunFlower();
                    huaPen();
                    break;
                case 17:
                    huaPen();
                    break;
                case 18:
                    maoweicao();
                    break;
                case 19:
                    SunFlower();
                    break;
                case 20:
                    PuffShroom();
                    break;
                case 21:
                    PuffShroom();
                    break;
                case 22:
                    PeaCher();
                    break;
                case 23:
                    Cherry();
                    break;
                case 24:
                    PeaCher();
                    break;
                case 25:
                    suijizhiwu();
                    break;
                case 26:
                    PeaShooter();
                    break;
                case 27:
                    PeaShooter();
                    break;
                case 28:
                    PeaShooter();
                    break;
                case 29:
                    meigui();
                    break;
                case 30:
                    Nut();
                    break;
                case 31:
                    Shiliu();
                    break;
                case 32:
                    eyeTree();
                    break;
                case 33:
                    SunFlower();
                    break;
                case 34:
                    // While scared (isDanxiao) this plant does not shoot. danxiaogu must run first
                    // so the flag is up to date for this frame.
                    danxiaogu();
                    if (!isDanxiao)
                    {
                        normalShoot();
                    }
                    break;
                case 35:
                    Squash();
                    break;
                case 36:
                    Squash();
                    break;
                case 37:
                    GaPeaShooter();
                    break;
                case 38:
                    GaPeaShooter();
                    break;
                case 39:
                    Cherry2();
                    break;
                case 40:
                    zhuzi();
                    break;
                case 41:
                    huaPen();
                    break;
                default:
                    break;
            }
        }
        else
        {
            Vector3 mousePosition = Input.mousePosition;
            Vector3 position2 = Camera.main.ScreenToWorldPoint(mousePosition);
            // Fixes the dragged plant at z = 5 whatever depth the screen-to-world conversion
            // gives.
            position2.z = 5f;
            gameObject.transform.position = position2;
        }
    }

    /// <summary>
    /// Squash trigger. isDanxiao doubles as "already jumping", so this scan runs at most once per
    /// plant.
    /// </summary>
    private void Squash()
    {
        if (isDanxiao)
        {
            return;
        }

        bool flag = false;
        bool flag2 = false;
        GameObject result = null;

        foreach (GameObject g in GameObject.FindGameObjectsWithTag("Zombie"))
        {
            Zombie component = g.GetComponent<Zombie>();
            // Targets must be in the same row, not in state 1, have at least 30 body HP, not be
            // falseDie, lie from 1.9 behind to 2.69 ahead, be on screen (x < 9.4), and have
            // existed for more than 0.3 s.
            if (component.line == Y && component.zhuangtai != 1 && component.ZombieHp >= 30 && !component.falseDie &&
                g.transform.position.x < gameObject.transform.position.x + 2.69f &&
                g.transform.position.x > gameObject.transform.position.x - 1.9f &&
                g.transform.position.x < 9.4f && component.trueLiveTime > 0.3f)
            {
                // When several zombies qualify, the last one in FindGameObjectsWithTag order wins.
                // That order is not sorted by distance.
                flag = true;
                result = g;
                // flag2 means the target is at or behind the squash, which picks the look-left
                // animation.
                flag2 = g.transform.position.x <= transform.position.x;
            }
        }

        if (!flag) return;

        // X is overwritten with 12. Later code that matches tiles on X, including the tile freeing
        // in StartWogua, uses this value.
        X = 12;
        isDanxiao = true;

        Animator animator = transform.Find("body").gameObject.GetComponent<Animator>();
        animator.speed = 0.75f;
        if (!flag2) animator.CrossFade("anim_lookright", 0.05f);
        if (flag2) animator.CrossFade("anim_lookleft", 0.05f);

        StartCoroutine(StartWogua(result));
        GetComponent<PlantMaterial>().SetSortingOrder(900);
    }

    /// <summary>
    /// Scaredy behaviour: scared whenever any zombie is within the squash-sized window in its own
    /// row or either neighbouring row. Animations change only on transitions, so CrossFade is not
    /// restarted every frame.
    /// </summary>
    private void danxiaogu()
    {
        bool flag = false;
        GameObject[] array = GameObject.FindGameObjectsWithTag("Zombie");
        for (int i = 0; i < array.Length; i++)
        {
            Zombie component = array[i].GetComponent<Zombie>();
            if ((component.line == Y || component.line == Y - 1 || component.line == Y + 1) && array[i].transform.position.x < gameObject.transform.position.x + 2.69f && array[i].transform.position.x > gameObject.transform.position.x - 1.9f && array[i].transform.position.x < 9.4f && component.trueLiveTime > 0.3f)
            {
                flag = true;
            }
        }
        if (!isDanxiao && flag)
        {
            isDanxiao = true;
            Animator component2 = transform.Find("body").gameObject.GetComponent<Animator>();
            component2.speed = 1f;
            component2.CrossFade("anim_scared", 0.1f);
        }
        if (isDanxiao && !flag)
        {
            isDanxiao = false;
            Animator component3 = transform.Find("body").gameObject.GetComponent<Animator>();
            component3.speed = 1f;
            component3.CrossFade("anim_grow", 0.1f);
        }
    }

    /// <summary>
    /// Short-range shooter. It only fires at zombies less than 5.2 units ahead and at most 0.5
    /// behind, and checks once every shootTime seconds.
    /// </summary>
    private void PuffShroom()
    {
        liveTime += Time.deltaTime;
        if (!(liveTime >= shootTime))
        {
            return;
        }
        liveTime = 0f;
        GameObject[] array = GameObject.FindGameObjectsWithTag("Zombie");
        bool flag = false;
        for (int i = 0; i < array.Length; i++)
        {
            Zombie component = array[i].GetComponent<Zombie>();
            if (Y == component.line && array[i].transform.position.x < transform.position.x + 5.2f && array[i].transform.position.x < 9.4f && array[i].transform.position.x > transform.position.x - 0.5f)
            {
                flag = true;
            }
        }
        if (flag)
        {
            Animator component2 = gameObject.transform.Find("body").GetComponent<Animator>();
            StartCoroutine(StartXiaoPen());
            component2.CrossFade("anim_shooting", 0.1f);
            component2.speed = 3f;
        }
    }

    /// <summary>
    /// Fires whenever any zombie on rows 0–5 is on screen, whatever its row. Zombies on other line
    /// values are ignored.
    /// </summary>
    private void maoweicao()
    {
        liveTime += Time.deltaTime;
        if (!(liveTime >= shootTime))
        {
            return;
        }
        liveTime = 0f;
        GameObject[] array = GameObject.FindGameObjectsWithTag("Zombie");
        bool flag = false;
        for (int i = 0; i < array.Length; i++)
        {
            Zombie component = array[i].GetComponent<Zombie>();
            if (component.line == 1 || component.line == 2 || component.line == 3 || component.line == 4 || component.line == 5 || component.line == 0)
            {
                // x < 9.4 is the on-screen threshold used throughout this class. Zombies further
                // right are treated as not yet on the board.
                if (array[i].transform.position.x < 9.4f)
                {
                    flag = true;
                }
            }
        }
        if (flag)
        {
            if (ID == 18)
            {
                StartCoroutine(StartMaoweicao2());
            }
            else
            {
                StartCoroutine(StartMaoweicao());
            }
        }
    }

    /// <summary>
    /// Timed ring emitter. cishu counts 0.1 s ticks: rings are fired on ticks 1–30 (the first 3 s),
    /// and once cishu passes 150 (about 15 s) the plant vanishes and frees its tile.
    /// </summary>
    private void xingxingguo()
    {
        if (cishu > 150)
        {
            ParticleSystem val = Instantiate(vanishEffect, transform.position, Quaternion.identity);
            val.Play();
            Destroy(val.gameObject, val.main.duration);
            GameObject[] array = GameObject.FindGameObjectsWithTag("gezi");
            foreach (GameObject val2 in array)
            {
                gezi component = val2.GetComponent<gezi>();
                if (component.geziX == X && component.geziY == Y)
                {
                    component.thisPlant = false;
                }
            }
            // Destroy is deferred, so the tick logic below still runs for the rest of this frame.
            Destroy(gameObject);
        }
        liveTime += Time.deltaTime;
        // The timer resets to 0 rather than subtracting 0.1, so at low frame rates each tick
        // stretches to a whole frame and the total lifetime grows.
        if (liveTime > 0.1)
        {
            liveTime = 0f;
            cishu++;
            if (cishu > 30)
            {
                return;
            }
            for (int j = 0; j < objectCount; j++)
            {
                // Even spacing round a full circle. With objectCount 10 the angles go up in steps
                // of 36°, and at 0 objects nothing is spawned.
                float num = j * Mathf.PI * 2f / objectCount;
                Vector3 position = default(Vector3);
                // The ring is centred 0.05 right and 0.22 below the pivot, and the same offset is
                // used for the direction vector, so each bullet points straight outward.
                position.x = transform.position.x + 0.05f + Mathf.Cos(num) * radius;
                position.y = transform.position.y - 0.22f + Mathf.Sin(num) * radius;
                position.z = 0f;
                GameObject val3 = Instantiate(prefab, position, Quaternion.identity);
                val3.GetComponent<zidan>().xuanzhuanjiaodu = -120f;
                Vector3 normalized = (new Vector3(transform.position.x + 0.05f, transform.position.y - 0.22f, 0f) - val3.transform.position).normalized;
                // normalized points from the bullet back to the centre, so -normalized turns the
                // bullet's up axis outward, away from the plant.
                val3.transform.rotation = Quaternion.LookRotation(Vector3.forward, -normalized);
            }
        }
    }

    /// <summary>
    /// One-shot sun plant. After 0.9 s it plays grow once and StartPokeSun takes over, including
    /// destroying the plant.
    /// </summary>
    private void Poke()
    {
        liveTime += Time.deltaTime;
        if (liveTime > 0.9 && !isStart)
        {
            isStart = true;
            transform.Find("body").gameObject.GetComponent<Animator>().CrossFade("anim_grow", 0.01f);
            StartCoroutine(StartPokeSun());
        }
    }

    /// <summary>
    /// Random plant. After 2 s it replaces itself with a random index into main.plantId, which is 0
    /// to Length-1 because the int upper bound is exclusive.
    /// </summary>
    private void suijizhiwu()
    {
        liveTime += Time.deltaTime;
        if (liveTime > 2f && !isStart)
        {
            int num = Random.Range(0, main.plantId.Length);
            isStart = true;
            bool huapen = false;
            GameObject[] array = GameObject.FindGameObjectsWithTag("LivePlant");
            if (array != null)
            {
                for (int i = 0; i < array.Length; i++)
                {
                    Planting component = array[i].GetComponent<Planting>();
                    // If a pot (ID 16, 17 or 41) shares this tile, the replacement is told to sit
                    // in a pot so the pot stays in use.
                    if (component.X == X && component.Y == Y && (component.ID == 16 || component.ID == 17 || component.ID == 41))
                    {
                        huapen = true;
                    }
                }
            }
            ParticleSystem val = Instantiate(vanishEffect, transform.position, Quaternion.identity);
            val.Play();
            Destroy(val.gameObject, val.main.duration);
            // The new plant is requested before this one is destroyed. The tile is never cleared
            // here, so plantPlant receives a still-occupied cell.
            gezi.plantPlant(X, Y, num, huapen);
            Destroy(gameObject);
        }
    }

    /// <summary>
    /// Wall-type damage sprites. Below one third of maxHP it shows breakImage2, below two thirds
    /// breakImage1, otherwise the sprite is left alone. With maxHP 300 the switches happen at HP
    /// &lt; 100 and HP &lt; 200. The change is one-way: healing does not restore the intact sprite.
    /// </summary>
    private void Nut()
    {
        // Requires the child path body/WALLNUT_BODY with a SpriteRenderer, which also covers IDs
        // 5, 12 and 30.
        GameObject wallnutBody = transform.Find("body").gameObject.transform.Find("WALLNUT_BODY").gameObject;
        if (HP < maxHP * 0.33333334f)
        {
            wallnutBody.GetComponent<SpriteRenderer>().sprite = breakImage2;
        }
        else if (HP < maxHP * 0.6666667f)
        {
            wallnutBody.GetComponent<SpriteRenderer>().sprite = breakImage1;
        }
    }

    /// <summary>
    /// Arming states: 0 is buried (15 s), 1 is rising (1.8 s), 2 is armed, and only state 2
    /// detonates in OnCollisionStay. liveTime is reset at each step, so the two waits run one after
    /// the other.
    /// </summary>
    private void potatoMine()
    {
        liveTime += Time.deltaTime;
        if (liveTime >= 15f && zhuangTai == 0)
        {
            liveTime = 0f;
            zhuangTai = 1;
            Animator component = gameObject.transform.Find("body").GetComponent<Animator>();
            component.Play("anim_rise");
            component.speed = 1f;
        }
        if (liveTime >= 1.8f && zhuangTai == 1)
        {
            liveTime = 0f;
            zhuangTai = 2;
            Animator component2 = gameObject.transform.Find("body").GetComponent<Animator>();
            component2.CrossFade("anim_armed", 0f);
            component2.speed = 1f;
        }
    }

    /// <summary>
    /// This shooter checks on a fixed 1.49 s cycle and ignores shootTime. Any zombie on screen in
    /// its row counts, whatever the distance.
    /// </summary>
    private void quanxiPea()
    {
        liveTime += Time.deltaTime;
        if (!(liveTime >= 1.49f))
        {
            return;
        }
        liveTime = 0f;
        GameObject[] array = GameObject.FindGameObjectsWithTag("Zombie");
        bool flag = false;
        for (int i = 0; i < array.Length; i++)
        {
            Zombie component = array[i].GetComponent<Zombie>();
            if (Y == component.line && array[i].transform.position.x < 9.4f)
            {
                flag = true;
            }
        }
        if (flag)
        {
            Animator component2 = gameObject.transform.Find("tou").GetChild(0).GetComponent<Animator>();
            StartCoroutine(StartQuanXiPea());
            component2.CrossFade("gongji", 0.1f);
            component2.speed = 1.3f;
        }
    }

    /// <summary>
    /// 3x3 blast: zombies in rows Y-1 to Y+1 and from 1.9 behind to 2.69 ahead. ID 23 does freezing
    /// damage, every other caller does the 1800 kill-or-damage blast.
    /// </summary>
    private void Bomb3x3()
    {
        GameObject huijinPrefab = Resources.Load<GameObject>("植物预设体/huijin");
        GameObject[] array = GameObject.FindGameObjectsWithTag("Zombie");
        for (int i = 0; i < array.Length; i++)
        {
            Vector3 position = array[i].transform.position;
            // The ash effect spawns one unit above the zombie's pivot.
            position.y++;
            Zombie zombieGb = array[i].GetComponent<Zombie>();
            if (zombieGb.line == Y || zombieGb.line == Y - 1 || zombieGb.line == Y + 1)
            {
                if (!(array[i].transform.position.x < gameObject.transform.position.x + 2.69f) ||
                    !(array[i].transform.position.x > gameObject.transform.position.x - 1.9f))
                {
                    continue;
                }

                if (ID == 23)
                {
                    // ID 23 deals 390 to anything armoured or with more than 390 combined HP.
                    // Otherwise it deals 90% of body HP, truncated, which can leave a sliver
                    // (ZombieHp 100 takes 90).
                    if (zombieGb.ZombieHp + zombieGb.oneDefHp > 390 || zombieGb.oneDefHp > 0)
                    {
                        zombieGb.TakeDamage(390, 1);
                    }
                    else if (zombieGb.ZombieHp + zombieGb.oneDefHp <= 390 && zombieGb.oneDefHp <= 0)
                    {
                        zombieGb.TakeDamage((int)(zombieGb.ZombieHp * 0.9f), 1);
                    }
                    // Freeze is raised to at least 10 s without shortening a longer one, and
                    // zombies in state 1 are skipped.
                    if (zombieGb.iceTime <= 10f && zombieGb.zhuangtai != 1)
                    {
                        zombieGb.iceTime = 10f;
                    }
                }
                else if (zombieGb.ZombieHp + zombieGb.oneDefHp <= 1800)
                {
                    GameObject huijin = Instantiate(huijinPrefab, position, Quaternion.identity);
                    huijin.GetComponent<Animator>().Play("anim_crumble");
                    Destroy(huijin, 4.2f);
                    Destroy(array[i]);
                }
                else if (zombieGb.ZombieHp + zombieGb.oneDefHp > 1800)
                {
                    zombieGb.TakeDamage(1800, 1);
                }
            }
        }
        // noSharkAndAudio suppresses only the camera shake. The explosion sound below still plays.
        if (!noSharkAndAudio)
        {
            main.StartShake(0.9f, 0.25f, 13);
        }
        GameObject poziPrefab = Resources.Load<GameObject>("效果/pozi");
        GameObject polizi1Prefab = Resources.Load<GameObject>("效果/polizi1");
        GameObject polizi2Prefab = Resources.Load<GameObject>("效果/polizi2");
        GameObject pozi = Instantiate(poziPrefab, transform.position, Quaternion.identity);
        GameObject polizi1 = Instantiate(polizi1Prefab, transform.position, Quaternion.identity);
        GameObject polizi2 = Instantiate(polizi2Prefab, transform.position, Quaternion.identity);
        // A fifth copy of the burst effect, scaled to zero, exists only to play its AudioSource
        // for 3.6 s without being visible.
        GameObject boomSound = Instantiate(poziPrefab, transform.position, Quaternion.identity);
        boomSound.transform.localScale = new Vector3(0f, 0f, 0f);
        boomSound.GetComponent<AudioSource>().Play();
        Destroy(pozi, 0.7f);
        Destroy(polizi1, 2f);
        Destroy(polizi2, 2f);
        Destroy(boomSound, 3.6f);
    }

    /// <summary>
    /// ID 39 blast: 110 damage in the same 3x3 zombie window. It also removes other ID 4 or ID 39
    /// plants in the eight surrounding cells, freeing their tiles. The caller's own cell is
    /// excluded.
    /// </summary>
    private void Bomb33()
    {
        Resources.Load<GameObject>("植物预设体/huijin");
        GameObject[] array = GameObject.FindGameObjectsWithTag("Zombie");
        for (int i = 0; i < array.Length; i++)
        {
            Vector3 position = array[i].transform.position;
            position.y++;
            Zombie zombieGb = array[i].GetComponent<Zombie>();
            if (zombieGb.line == Y || zombieGb.line == Y - 1 || zombieGb.line == Y + 1)
            {
                if (array[i].transform.position.x < gameObject.transform.position.x + 2.69f && array[i].transform.position.x > gameObject.transform.position.x - 1.9f && ID == 39)
                {
                    // As with the 390 case, armoured or tougher zombies take a flat 110. Weaker
                    // unarmoured ones take 90% of body HP.
                    if (zombieGb.ZombieHp + zombieGb.oneDefHp > 110 || zombieGb.oneDefHp > 0)
                    {
                        zombieGb.TakeDamage(110, 1);
                    }
                    else if (zombieGb.ZombieHp + zombieGb.oneDefHp <= 110 && zombieGb.oneDefHp <= 0)
                    {
                        zombieGb.TakeDamage((int)(zombieGb.ZombieHp * 0.9f), 1);
                    }
                }
            }
        }
        GameObject[] array2 = GameObject.FindGameObjectsWithTag("LivePlant");
        foreach (GameObject liveGb in array2)
        {
            Planting component2 = liveGb.GetComponent<Planting>();
            // The plant hit test is by grid X/Y, not distance, unlike the zombie test above.
            if ((component2.Y == Y || component2.Y == Y - 1 || component2.Y == Y + 1) && (component2.X == X || component2.X == X - 1 || component2.X == X + 1) && (component2.X != X || component2.Y != Y) && (component2.ID == 4 || component2.ID == 39))
            {
                GameObject[] array3 = GameObject.FindGameObjectsWithTag("gezi");
                foreach (GameObject geziGb in array3)
                {
                    gezi component3 = geziGb.GetComponent<gezi>();
                    if (component3.geziX == component2.X && component3.geziY == component2.Y)
                    {
                        component3.thisPlant = false;
                    }
                }
                Destroy(component2.gameObject);
            }
        }
        GameObject poziPrefab = Resources.Load<GameObject>("效果/pozi");
        GameObject polizi1Prefab = Resources.Load<GameObject>("效果/polizi1");
        GameObject polizi2Prefab = Resources.Load<GameObject>("效果/polizi2");
        GameObject pozi = Instantiate(poziPrefab, transform.position, Quaternion.identity);
        GameObject polizi1 = Instantiate(polizi1Prefab, transform.position, Quaternion.identity);
        GameObject polizi2 = Instantiate(polizi2Prefab, transform.position, Quaternion.identity);
        GameObject boomSound = Instantiate(poziPrefab, transform.position, Quaternion.identity);
        boomSound.transform.localScale = new Vector3(0f, 0f, 0f);
        boomSound.GetComponent<AudioSource>().Play();
        Destroy(pozi, 0.7f);
        Destroy(polizi1, 2f);
        Destroy(polizi2, 2f);
        Destroy(boomSound, 3.6f);
    }

    /// <summary>
    /// Fires StartEyeTree every shootTime seconds with no target check. An empty board still plays
    /// the attack.
    /// </summary>
    private void eyeTree()
    {
        liveTime += Time.deltaTime;
        if (liveTime >= shootTime)
        {
            liveTime = 0f;
            StartCoroutine(StartEyeTree());
        }
    }

    /// <summary>
    /// Generic same-row shooter. Any zombie on screen up to 0.5 behind the plant counts, with no
    /// forward range limit.
    /// </summary>
    private void normalShoot()
    {
        liveTime += Time.deltaTime;
        if (!(liveTime >= shootTime))
        {
            return;
        }
        liveTime = 0f;
        GameObject[] array = GameObject.FindGameObjectsWithTag("Zombie");
        bool flag = false;
        for (int i = 0; i < array.Length; i++)
        {
            Zombie component = array[i].GetComponent<Zombie>();
            if (Y == component.line && array[i].transform.position.x < 9.4f && array[i].transform.position.x > transform.position.x - 0.5f)
            {
                flag = true;
            }
        }
        if (flag)
        {
            StartCoroutine(StartShoot());
        }
    }

    private void PeaCher()
    {
        liveTime += Time.deltaTime;
        if (!(liveTime >= shootTime))
        {
            return;
        }
        liveTime = 0f;
        GameObject[] array = GameObject.FindGameObjectsWithTag("Zombie");
        bool flag = false;
        for (int i = 0; i < array.Length; i++)
        {
            Zombie component = array[i].GetComponent<Zombie>();
            if (Y == component.line && array[i].transform.position.x < 9.4f && array[i].transform.position.x > transform.position.x - 0.5f)
            {
                flag = true;
            }
        }
        if (flag)
        {
            Animator component2 = gameObject.transform.Find("body").GetComponent<Animator>();
            StartCoroutine(StartPeaCher());
            component2.CrossFade("anim_shooting", 0.1f);
            component2.speed = 2.4f;
        }
    }

    /// <summary>
    /// Alternates the interval between 1.33 s and 3.33 s after each shot. Exact float equality is
    /// used, so shootTime must be set to one of these literals or the alternation never starts.
    /// </summary>
    private void zhuzi()
    {
        liveTime += Time.deltaTime;
        if (!(liveTime >= shootTime))
        {
            return;
        }
        liveTime = 0f;
        GameObject[] array = GameObject.FindGameObjectsWithTag("Zombie");
        bool flag = false;
        for (int i = 0; i < array.Length; i++)
        {
            Zombie component = array[i].GetComponent<Zombie>();
            if (Y == component.line && array[i].transform.position.x < 9.4f && array[i].transform.position.x > transform.position.x - 0.5f)
            {
                flag = true;
            }
        }
        if (flag)
        {
            Animator component2 = GetComponent<Animator>();
            StartCoroutine(StartZhuzi());
            if (shootTime == 1.33f)
            {
                shootTime = 3.33f;
                component2.CrossFade("gongji", 0.1f);
                component2.speed = 1f;
            }
            else if (shootTime == 3.33f)
            {
                shootTime = 1.33f;
                component2.CrossFade("gongji", 0.1f);
                component2.speed = 1f;
            }
        }
    }

    /// <summary>
    /// Fires a random spread of seeds (see StartShiliu) every shootTime seconds when a zombie is in
    /// the row.
    /// </summary>
    private void Shiliu()
    {
        liveTime += Time.deltaTime;
        if (!(liveTime >= shootTime))
        {
            return;
        }
        liveTime = 0f;
        GameObject[] array = GameObject.FindGameObjectsWithTag("Zombie");
        bool flag = false;
        for (int i = 0; i < array.Length; i++)
        {
            Zombie component = array[i].GetComponent<Zombie>();
            if (Y == component.line && array[i].transform.position.x < 9.4f && array[i].transform.position.x > transform.position.x - 0.5f)
            {
                flag = true;
            }
        }
        if (flag)
        {
            Animator component2 = gameObject.transform.Find("body").GetComponent<Animator>();
            StartCoroutine(StartShiliu());
            component2.CrossFade("anim_shooting", 0.2f);
            component2.speed = 2.4f;
        }
    }

    /// <summary>
    /// Pot occupancy. Any plant on the tile other than a pot kind (16, 17, 41) counts, but IDs 30,
    /// 4, 39 and 11 reset it to false. The result depends on the order of the array from
    /// GetGeziPlant when several plants share the tile.
    /// </summary>
    private void huaPen()
    {
        bool potHavePlant = false;
        GameObject[] plant = gezi.GetGeziPlant(X, Y);
        for (int i = 0; i < plant.Length; i++)
        {
            if (plant[i] != null)
            {
                Planting component = plant[i].GetComponent<Planting>();
                if (component.ID != 16 && component.ID != 17 && component.ID != 41)
                {
                    potHavePlant = true;
                }
                if (component.ID == 30 || component.ID == 4 || component.ID == 39 || component.ID == 11)
                {
                    potHavePlant = false;
                }
            }
        }
        this.potHavePlant = potHavePlant;
    }

    private void PeaCherFour()
    {
        liveTime += Time.deltaTime;
        if (!(liveTime >= shootTime))
        {
            return;
        }
        liveTime = 0f;
        GameObject[] array = GameObject.FindGameObjectsWithTag("Zombie");
        bool flag = false;
        for (int i = 0; i < array.Length; i++)
        {
            Zombie component = array[i].GetComponent<Zombie>();
            if (Y == component.line && array[i].transform.position.x < 9.4f && array[i].transform.position.x > transform.position.x - 0.5f)
            {
                flag = true;
            }
        }
        if (flag)
        {
            StartCoroutine(StartPeaCherFour());
        }
    }

    /// <summary>
    /// Paid attacker. While alive it drains 10 sun every second, and it removes itself as soon as
    /// sun is 99 or less.
    /// </summary>
    private void meigui()
    {
        if (main.Sun <= 99)
        {
            GameObject[] array = GameObject.FindGameObjectsWithTag("gezi");
            foreach (GameObject val in array)
            {
                gezi component = val.GetComponent<gezi>();
                if (component.geziX == X && component.geziY == Y)
                {
                    component.thisPlant = false;
                }
            }
            ParticleSystem val2 = Instantiate(vanishEffect2, transform.position, Quaternion.identity);
            val2.Play();
            Destroy(val2.gameObject, val2.main.duration);
            // Destroy is deferred, so the drain and attack below can still run once in this frame.
            Destroy(gameObject);
        }
        liveTime += Time.deltaTime;
        liveTime2 += Time.deltaTime;
        // The timer resets to 0 rather than carrying the overshoot, so the real drain interval is
        // slightly more than 1 s.
        if (liveTime2 >= 1f)
        {
            new Vector3(transform.position.x + 0.3f, transform.position.y + 0.7f, transform.position.z);
            ParticleSystem val3 = Instantiate(vanishEffect3, transform.position, Quaternion.identity);
            val3.Play();
            Destroy(val3.gameObject, val3.main.duration);
            liveTime2 = 0f;
            main.Sun -= 10;
        }
        // Targets zombies in its row from 0.5 behind to 4.39 ahead.
        if (liveTime >= shootTime)
        {
            liveTime = 0f;
            GameObject[] array2 = GameObject.FindGameObjectsWithTag("Zombie");
            bool flag = false;
            for (int k = 0; k < array2.Length; k++)
            {
                Zombie component2 = array2[k].GetComponent<Zombie>();
                if (Y == component2.line && array2[k].transform.position.x < 9.4f && array2[k].transform.position.x > transform.position.x - 0.5f && array2[k].transform.position.x < transform.position.x + 4.39f)
                {
                    flag = true;
                }
            }
            if (flag)
            {
                StartCoroutine(StartMG());
            }
        }
    }

    /// <summary>
    /// Bite speed scales with health. Hpp is HP/maxHP + 0.21, capped at 1, and the wait is
    /// shootTime * Hpp. At half health Hpp is 0.71, so it attacks about 29% more often. At full
    /// health the factor is 1.
    /// </summary>
    private void longshelan()
    {
        Hpp = (float)HP / maxHP + 0.21f;
        if (Hpp > 1f)
        {
            Hpp = 1f;
        }
        liveTime += Time.deltaTime;
        // trueHpp is non-zero while a bite is running, which blocks a second overlapping StartLSL.
        if (!(liveTime >= shootTime * Hpp) || trueHpp != 0f)
        {
            return;
        }
        liveTime = 0f;
        GameObject[] array = GameObject.FindGameObjectsWithTag("Zombie");
        bool flag = false;
        for (int i = 0; i < array.Length; i++)
        {
            Zombie component = array[i].GetComponent<Zombie>();
            if (Y == component.line && array[i].transform.position.x < 9.4f && array[i].transform.position.x > transform.position.x - 0.5f && array[i].transform.position.x < transform.position.x + 4.39f)
            {
                flag = true;
            }
        }
        if (flag)
        {
            // The speed factor is captured at bite start so that one bite keeps a consistent
            // timing even if HP changes mid-animation.
            trueHpp = Hpp;
            StartCoroutine(StartLSL());
        }
    }

    /// <summary>
    /// Generic pea shooter. Which extra effects apply is decided by ID in StartPeaShooter.
    /// </summary>
    private void PeaShooter()
    {
        liveTime += Time.deltaTime;
        if (!(liveTime >= shootTime))
        {
            return;
        }
        liveTime = 0f;
        GameObject[] array = GameObject.FindGameObjectsWithTag("Zombie");
        bool flag = false;
        for (int i = 0; i < array.Length; i++)
        {
            Zombie component = array[i].GetComponent<Zombie>();
            if (Y == component.line && array[i].transform.position.x < 9.4f && array[i].transform.position.x > transform.position.x - 0.5f)
            {
                flag = true;
            }
        }
        if (flag)
        {
            Animator component2 = gameObject.transform.Find("tou").GetChild(0).GetComponent<Animator>();
            StartCoroutine(StartPeaShooter());
            component2.CrossFade("gongji", 0.1f);
            component2.speed = 1.3f;
        }
    }

    /// <summary>
    /// Gatling-type shooter. Volley contents depend on ID and on the cishu/cishu2 counters kept by
    /// StartGaPeaShooter.
    /// </summary>
    private void GaPeaShooter()
    {
        liveTime += Time.deltaTime;
        if (!(liveTime >= shootTime))
        {
            return;
        }
        liveTime = 0f;
        GameObject[] array = GameObject.FindGameObjectsWithTag("Zombie");
        bool flag = false;
        for (int i = 0; i < array.Length; i++)
        {
            Zombie component = array[i].GetComponent<Zombie>();
            if (Y == component.line && array[i].transform.position.x < 9.4f && array[i].transform.position.x > transform.position.x - 0.5f)
            {
                flag = true;
            }
        }
        if (flag)
        {
            Animator component2 = gameObject.transform.Find("tou").GetChild(0).GetComponent<Animator>();
            StartCoroutine(StartGaPeaShooter());
            component2.CrossFade("gongji", 0.1f);
            component2.speed = 1.2f;
        }
    }

    /// <summary>
    /// Sun timer. A sun comes every 24 s, spawned 1.2 s after the flash. ID 33 moves to zhuangTai 3
    /// after 90 s and from then on drops large suns instead of small ones.
    /// </summary>
    private void SunFlower()
    {
        liveFps++;
        liveTime += Time.deltaTime;
        liveTime2 += Time.deltaTime;
        if (ID == 33 && liveTime2 >= 90f && zhuangTai == 0)
        {
            zhuangTai = 3;
            transform.Find("body").gameObject.GetComponent<Animator>().CrossFade("anim_grow", 0.1f);
        }
        if (liveTime >= 24f)
        {
            liveTime = 0f;
            StartCoroutine(StartSun());
            gameObject.GetComponent<PlantMaterial>().StartFlash();
        }
    }

    /// <summary>
    /// Instant bomb with a 1.01 s fuse. It frees its tile before destroying itself. IDs 8 and 9 add
    /// their own extra shake on top of the one in Bomb3x3.
    /// </summary>
    private void Cherry()
    {
        liveFps++;
        liveTime += Time.deltaTime;
        if (liveTime >= 1.01f)
        {
            liveTime = 0f;
            Bomb3x3();
            GameObject[] array = GameObject.FindGameObjectsWithTag("gezi");
            foreach (GameObject val in array)
            {
                gezi component = val.GetComponent<gezi>();
                if (component.geziX == X && component.geziY == Y)
                {
                    component.thisPlant = false;
                }
            }
            if (ID == 8)
            {
                main.StartShake(0.9f, 0.5f, 6);
            }
            if (ID == 9)
            {
                main.StartShake(0.6f, 0.1f, 3);
            }
            Destroy(gameObject);
        }
    }

    /// <summary>
    /// Repeating bomb. Every 4.3 s it explodes and replays its animation from the start, and it is
    /// never destroyed here.
    /// </summary>
    private void Cherry2()
    {
        liveFps++;
        liveTime += Time.deltaTime;
        if (liveTime >= 4.3f)
        {
            liveTime = 0f;
            Bomb33();
            Animator component = transform.Find("tou").gameObject.GetComponent<Animator>();
            component.speed = 1f;
            component.Play("anim_explode", 0, 0f);
        }
    }

    private IEnumerator StartZhuzi()
    {
        yield return new WaitForSeconds(0.5686f);
        AudioClip clip = Resources.Load<AudioClip>("音频/throw");
        AudioSource component = gameObject.GetComponent<AudioSource>();
        component.clip = clip;
        component.Play();
        GameObject val4 = zidan;
        Vector3 position = gameObject.transform.position;
        position.x += 0.91f;
        position.y += 0.575f;
        Instantiate(val4, position, Quaternion.identity).GetComponent<zidan>().Line = Y;
    }

    private IEnumerator StartShiliu()
    {
        yield return new WaitForSeconds(0.27f);
        AudioClip clip = Resources.Load<AudioClip>("音频/throw");
        AudioSource component2 = gameObject.GetComponent<AudioSource>();
        component2.clip = clip;
        component2.Play();
        GameObject val2 = zidan;
        Vector3 position = gameObject.transform.position;
        position.x += 0.5f;
        position.y -= 0.387f;
        // Random.Range(2, 5) is evaluated again on each loop test. The seed count is therefore 2
        // to 4, but not evenly distributed.
        for (int i = 0; i < Random.Range(2, 5); i++)
        {
            GameObject val3 = Instantiate(val2, position, Quaternion.identity);
            val3.GetComponent<zidan>().Line = Y;
            // Each seed gets a random tilt from -25° to 24° (integer overload, upper bound
            // exclusive).
            val3.transform.rotation = Quaternion.Euler(0f, 0f, Random.Range(-25, 25));
        }

        yield return new WaitForSeconds(0.12f);
        Animator component4 = transform.Find("body").GetComponent<Animator>();
        component4.CrossFade("anim_idle", 0.1f);
        component4.speed = 1f;
    }

    private IEnumerator StartPeaCher()
    {
        yield return new WaitForSeconds(0.42f);
        AudioClip clip2 = Resources.Load<AudioClip>("音频/throw2");
        AudioSource component2 = gameObject.GetComponent<AudioSource>();
        component2.clip = clip2;
        component2.Play();
        GameObject val = zidan;
        Vector3 position = gameObject.transform.position;
        position.x += 0.03f;
        position.y += 0.757f;
        zidan component3 = Instantiate(val, position, Quaternion.identity).GetComponent<zidan>();
        component3.Line = Y;
        component3.yundongState = 1;
        yield return new WaitForSeconds(1.1f);
        Transform body = transform.Find("body");
        float speed = Random.Range(0.95f, 1.06f);
        body.GetComponent<Animator>().speed = speed;
    }

    private IEnumerator StartShoot()
    {
        Transform body = gameObject.transform.Find("body");
        Animator component = body.GetComponent<Animator>();
        component.CrossFade("anim_shooting", 0.1f);
        component.speed = 2.4f;
        yield return new WaitForSeconds(0.27f);
        AudioClip clip = Resources.Load<AudioClip>("音频/throw2");
        AudioSource component2 = gameObject.GetComponent<AudioSource>();
        component2.clip = clip;
        component2.Play();
        GameObject val2 = zidan;
        Vector3 position = gameObject.transform.position;
        position.x += 0.65f;
        position.y += 0f;
        Instantiate(val2, position, Quaternion.identity).GetComponent<zidan>().Line = Y;
        yield return new WaitForSeconds(0.28f);
        float speed = Random.Range(0.95f, 1.06f);
        component.speed = speed;
    }

    /// <summary>
    /// Burst attack. After a 1.5 s wind-up it makes 6 strikes 0.15 s apart, each on the leftmost
    /// eligible zombie at that moment.
    /// </summary>
    private IEnumerator StartEyeTree()
    {
        ParticleSystem val = Instantiate(vanishEffect, transform.position, Quaternion.identity);
        val.Play();
        Destroy(val.gameObject, 3f);
        yield return new WaitForSeconds(1.5f);
        Animator component2 = gameObject.transform.Find("body").GetComponent<Animator>();
        component2.CrossFade("anim_shooting", 0.1f);
        component2.speed = 2.4f;
        yield return new WaitForSeconds(0.42f);
        AudioClip clip = Resources.Load<AudioClip>("音频/throw");
        AudioSource component3 = gameObject.GetComponent<AudioSource>();
        component3.clip = clip;
        component3.Play();
        GameObject[] zombies = GameObject.FindGameObjectsWithTag("Zombie");
        for (int i = 0; i < 6; i++)
        {
            GameObject zombie = null;
            // Starting at 15 limits strikes to zombies at x <= 15. The <= means a later zombie at
            // an equal x replaces the earlier pick.
            float distance = 15f;
            for (int j = 0; j < zombies.Length; j++)
            {
                // A zombie destroyed since the list was taken is skipped.
                if (zombies[j] == null)
                {
                    continue;
                }
                Zombie z = zombies[j].GetComponent<Zombie>();
                // Zombies at 60 HP or less are skipped, so the strikes move on to tougher targets
                // instead of finishing weak ones.
                if (zombies[j].transform.position.x <= distance && z.ZombieHp > 60 && z.zhuangtai != 1 && !z.falseDie)
                {
                    distance = zombies[j].transform.position.x;
                    zombie = zombies[j];
                }
            }

            if (zombie != null)
            {
                Zombie zz = zombie.GetComponent<Zombie>();
                // Each armour layer is forced to 1 and then hit for 1, which strips it through
                // TakeDamage's normal path.
                if (zz.oneDefHp > 0)
                {
                    zz.oneDefHp = 1;
                    zz.TakeDamage(1, 1);
                }
                if (zz.twoDefHp > 0)
                {
                    zz.twoDefHp = 1;
                    zz.TakeDamage(1, 0);
                }
                // Body HP is set to 10 and then hit for 8, leaving 2. A strike never kills, and
                // the target stays eligible only while above 60.
                zz.ZombieHp = 10;
                zz.TakeDamage(8, 1);
            }
            yield return new WaitForSeconds(0.15f);
        }
        yield return new WaitForSeconds(0.2f);
        Transform body = transform.Find("body");
        float speed = Random.Range(0.95f, 1.06f);
        Animator component5 = body.GetComponent<Animator>();
        component5.speed = speed;
        component5.CrossFade("anim_idle", 0.1f);
    }

    /// <summary>
    /// Four-shot volley. The CrossFade offsets are normalized times into anim_shooting that restart
    /// the throw pose for each shot.
    /// </summary>
    private IEnumerator StartPeaCherFour()
    {
        Transform body = gameObject.transform.Find("body");
        Animator animator = body.GetComponent<Animator>();
        animator.Play("anim_shooting", -1, 0f);
        animator.CrossFade("anim_shooting", 0.1f);
        animator.speed = 3f;
        yield return new WaitForSeconds(0.42f);
        for (int i = 0; i < 4; i++)
        {
            if (i != 0)
            {
                animator.CrossFade("anim_shooting", 0.1f, -1, 0.24324325f);
                yield return new WaitForSeconds(0.16f);
            }
            AudioClip clip = Resources.Load<AudioClip>("音频/throw2");
            AudioSource component = gameObject.GetComponent<AudioSource>();
            component.clip = clip;
            component.Play();
            GameObject val = zidan;
            Vector3 position = gameObject.transform.position;
            position.x += 0.03f;
            position.y += 0.757f;
            zidan component2 = Instantiate(val, position, Quaternion.identity).GetComponent<zidan>();
            component2.Line = Y;
            component2.yundongState = 1;

            if (i != 3)
            {
                animator.CrossFade("anim_shooting", 0.1f, -1, 0.10810811f);
                yield return new WaitForSeconds(0.1f);
            }
        }
        // The idle animation is not restored, only a small random speed between 0.95 and 1.06, so
        // nearby plants drift out of sync.
        yield return new WaitForSeconds(1.1f);
        float speed = Random.Range(0.95f, 1.06f);
        body.GetComponent<Animator>().speed = speed;
    }

    private IEnumerator StartMaoweicao()
    {
        Transform body = gameObject.transform.Find("body");
        Animator animator = body.GetComponent<Animator>();
        animator.CrossFade("anim_shooting", 0.16f);
        animator.speed = 2.8f;
        yield return new WaitForSeconds(0.22f);
        AudioClip cliiiii = Resources.Load<AudioClip>("音频/throw");
        AudioSource ascs = gameObject.GetComponent<AudioSource>();
        ascs.clip = cliiiii;
        ascs.Play();
        GameObject pea = zidan;
        Vector3 vc = gameObject.transform.position;
        vc.x += -0.1f;
        vc.y += 0.45f;
        Instantiate(pea, vc, Quaternion.identity).GetComponent<zidan>().Line = Y;
        yield return new WaitForSeconds(0.22f);
        animator.CrossFade("anim_idle", 0.001f);
        animator.CrossFade("anim_shooting", 0.05f);
        yield return new WaitForSeconds(0.22f);
        ascs.Play();
        Instantiate(pea, vc, Quaternion.identity).GetComponent<zidan>().Line = Y;
        yield return new WaitForSeconds(0.3f);
        float speed = Random.Range(0.95f, 1.06f);
        Animator component = body.GetComponent<Animator>();
        component.CrossFade("anim_idle", 0.15f);
        component.speed = speed;
    }

    private IEnumerator StartMaoweicao2()
    {
        Transform body = gameObject.transform.Find("body");
        Animator animator = body.GetComponent<Animator>();
        animator.CrossFade("anim_shooting", 0.16f);
        animator.speed = 2.8f;
        yield return new WaitForSeconds(0.22f);
        AudioClip cliiiii = Resources.Load<AudioClip>("音频/throw");
        AudioSource ascs = gameObject.GetComponent<AudioSource>();
        ascs.clip = cliiiii;
        ascs.Play();
        GameObject pea = zidan;
        Vector3 vc = gameObject.transform.position;
        vc.x += -0.1f;
        vc.y += 0.45f;
        Instantiate(pea, vc, Quaternion.identity).GetComponent<zidan>().Line = Y;
        yield return new WaitForSeconds(0.3f);
        float speed = Random.Range(0.95f, 1.06f);
        Animator component = body.GetComponent<Animator>();
        component.CrossFade("anim_idle", 0.15f);
        component.speed = speed;
    }

    /// <summary>
    /// One bite. Animation speed is 3/trueHpp and both waits are 0.33*trueHpp, so a healthier plant
    /// bites more slowly. At trueHpp 0.71 the speed is about 4.2 and each wait about 0.23 s.
    /// </summary>
    private IEnumerator StartLSL()
    {
        Transform body = gameObject.transform.Find("body");
        Animator anim = body.GetComponent<Animator>();
        anim.CrossFade("anim_bite", 0.1f);
        anim.speed = 3f / trueHpp;
        yield return new WaitForSeconds(0.33f * trueHpp);
        GameObject[] zombies = GameObject.FindGameObjectsWithTag("Zombie");
        for (int i = 0; i < zombies.Length; i++)
        {
            Zombie zb = zombies[i].GetComponent<Zombie>();
            if (Y == zb.line && zombies[i].transform.position.x < 9.4f && zombies[i].transform.position.x > transform.position.x - 0.5f && zombies[i].transform.position.x < transform.position.x + 4.39f)
            {
                // Deals 20 to every zombie in the bite window, not only the closest.
                zb.TakeDamage(20, 0);
            }
        }
        Vector3 position4 = transform.position;
        position4.y += 0f;
        position4.x += 1.3f;
        ParticleSystem val7 = Instantiate(vanishEffect2, position4, Quaternion.identity);
        val7.Play();
        Destroy(val7.gameObject, val7.main.duration);
        gameObject.GetComponent<AudioSource>().Play();
        if (HP != maxHP)
        {
            Vector3 position2 = transform.position;
            position2.y += 0.8f;
            ParticleSystem val = Instantiate(vanishEffect, position2, Quaternion.identity);
            val.Play();
            Destroy(val.gameObject, val.main.duration);
        }
        // Each bite heals 35, capped at maxHP. The heal effect is shown only if HP was below max
        // before the heal.
        HP += 35;
        if (HP >= maxHP)
        {
            HP = maxHP;
        }
        yield return new WaitForSeconds(0.33f * trueHpp);
        anim.speed = 1f;
        anim.CrossFade("anim_idle", 0.1f * trueHpp, -1, 0f);
        // Clearing trueHpp last is what lets longshelan start the next bite.
        trueHpp = 0f;
    }

    /// <summary>
    /// Timed strike. Damage is applied 0.49 s after the start, in the same window as the meigui
    /// check.
    /// </summary>
    private IEnumerator StartMG()
    {
        Transform body = gameObject.transform.Find("body");
        Animator component = body.GetComponent<Animator>();
        component.CrossFade("anim_gongji", 0.1f);
        yield return new WaitForSeconds(0.3f);
        GetComponent<AudioSource>().Play();
        yield return new WaitForSeconds(0.1f);
        Vector3 position2 = transform.position;
        position2.y += 0f;
        position2.x += 3f;
        ParticleSystem val2 = Instantiate(vanishEffect, position2, Quaternion.identity);
        val2.Play();
        Destroy(val2.gameObject, val2.main.duration);
        yield return new WaitForSeconds(0.09f);
        GameObject[] array = GameObject.FindGameObjectsWithTag("Zombie");
        for (int i = 0; i < array.Length; i++)
        {
            Zombie component2 = array[i].GetComponent<Zombie>();
            if (Y == component2.line && array[i].transform.position.x < 9.4f && array[i].transform.position.x > transform.position.x - 0.5f && array[i].transform.position.x < transform.position.x + 4.39f)
            {
                // Zombies above 300 body HP take 300, and the others take 90% truncated.
                // Armour is not included in this check.
                if (component2.ZombieHp > 300)
                {
                    component2.TakeDamage(300, 0);
                }
                else if (component2.ZombieHp <= 300)
                {
                    component2.TakeDamage((int)(component2.ZombieHp * 0.9f), 0);
                }
            }
        }
    }

    private IEnumerator StartXiaoPen()
    {
        yield return new WaitForSeconds(0.2f);
        AudioClip clip = Resources.Load<AudioClip>("音频/puff");
        AudioSource component = gameObject.GetComponent<AudioSource>();
        component.clip = clip;
        component.Play();
        GameObject val = zidan;
        Vector3 position = gameObject.transform.position;
        position.x += 0.65f;
        position.y -= 0.46411f;
        zidan component2 = Instantiate(val, position, Quaternion.identity).GetComponent<zidan>();
        component2.Line = Y;
        // isXiaopen marks the short-range spore so zidan can treat it separately.
        component2.isXiaopen = true;
        yield return new WaitForSeconds(0.15f);
        transform.Find("body").GetComponent<Animator>().CrossFade("anim_idle", 0.1f);
        transform.Find("body").GetComponent<Animator>().speed = Random.Range(0.95f, 1.06f);
    }

    /// <summary>
    /// cishu2 counts volleys up to a special shot. When it reaches 4 (ID 38) zidan3 is fired and
    /// cishu2 becomes -1, which also skips the 4-way burst and the first pea of this volley. The
    /// increments at the end then bring it back to 0.
    /// </summary>
    private IEnumerator StartGaPeaShooter()
    {
        yield return new WaitForSeconds(0.3f);
        if (ID == 38)
        {
            if (cishu2 >= 4)
            {
                cishu2 = -1;
                AudioClip clip2 = Resources.Load<AudioClip>("音频/throw");
                AudioSource component2 = gameObject.GetComponent<AudioSource>();
                component2.clip = clip2;
                component2.Play();
                GameObject val2 = zidan3;
                Vector3 position2 = gameObject.transform.position;
                position2.x += 0.69f;
                position2.y += 0.23411f;
                Instantiate(val2, position2, Quaternion.identity).GetComponent<zidan>().Line = Y;
            }
            // cishu >= 1 triggers the burst every other volley. cishu is set to -1 so that the
            // increment at the end brings it to 0.
            if (cishu >= 1 && cishu2 != -1)
            {
                cishu = -1;
                for (int i = 0; i < 4; i++)
                {
                    AudioClip clip = Resources.Load<AudioClip>("音频/throw");
                    AudioSource component = gameObject.GetComponent<AudioSource>();
                    component.clip = clip;
                    component.Play();
                    GameObject val = zidan2;
                    Vector3 position = gameObject.transform.position;
                    position.x += 0.69f;
                    position.y += 0.23411f;
                    GameObject val3 = Instantiate(val, position, Quaternion.identity);
                    zidan component3 = val3.GetComponent<zidan>();
                    component3.Line = Y;
                    component3.yundongState = 4;
                    // Burst angles are ±45° and ±90°, with yundongState 4 selecting their motion
                    // mode in zidan.
                    if (i == 0)
                    {
                        val3.transform.eulerAngles = new Vector3(0f, 0f, 45f);
                    }
                    if (i == 1)
                    {
                        val3.transform.eulerAngles = new Vector3(0f, 0f, -45f);
                    }
                    if (i == 2)
                    {
                        val3.transform.eulerAngles = new Vector3(0f, 0f, 90f);
                    }
                    if (i == 3)
                    {
                        val3.transform.eulerAngles = new Vector3(0f, 0f, -90f);
                    }
                }
            }
        }
        for (int i = 0; i < 4; i++)
        {
            if (cishu2 == -1 && i == 0)
            {
                yield return new WaitForSeconds(0.22f);
                continue;
            }

            AudioClip clip2 = Resources.Load<AudioClip>("音频/throw");
            AudioSource component2 = gameObject.GetComponent<AudioSource>();
            component2.clip = clip2;
            component2.Play();
            GameObject generationZidan = zidan;
            bool isPurple = false;
            if (ID == 38)
            {
                // ID 38 picks plain or purple for each pea, each with a 1-in-2 chance. A purple
                // pea then has a further 1-in-2 chance of yundongState 3.
                int num3 = Random.Range(0, 2);
                if (num3 == 0)
                {
                    generationZidan = zidan;
                }
                if (num3 == 1)
                {
                    generationZidan = zidan2;
                    isPurple = true;
                }
            }

            Vector3 position = gameObject.transform.position;
            position.x += 0.69f;
            position.y += 0.23411f;
            zidan component3 = Instantiate(generationZidan, position, Quaternion.identity).GetComponent<zidan>();
            if (Random.Range(0, 2) == 0 && isPurple)
            {
                component3.yundongState = 3;
            }

            component3.Line = Y;
            yield return new WaitForSeconds(0.22f);
        }

        // The counters change only after the whole volley finishes, so a new volley started
        // earlier would read the old values.
        cishu++;
        cishu2++;
    }

    private IEnumerator StartPeaShooter()
    {
        yield return new WaitForSeconds(0.4f);
        AudioClip clip = Resources.Load<AudioClip>("音频/throw");
        AudioSource component = gameObject.GetComponent<AudioSource>();
        component.clip = clip;
        component.Play();
        GameObject val = zidan;
        Vector3 position = gameObject.transform.position;
        position.x += 0.65f;
        position.y += 0.23411f;
        zidan component2 = Instantiate(val, position, Quaternion.identity).GetComponent<zidan>();
        component2.Line = Y;
        // ID 27 fires a second bullet, zidan2, from the same point at a different speed. The main
        // bullet's speed is overridden too.
        if (ID == 27)
        {
            component2.speed = 5.555f;
            zidan component3 = Instantiate(zidan2, position, Quaternion.identity).GetComponent<zidan>();
            component3.Line = Y;
            component3.speed = 7.777f;
        }
        // ID 6 loses 1 HP per shot, so it slowly wears itself down while shooting.
        if (ID == 6)
        {
            GetComponent<PlantMaterial>().StartFlash2();
            HP--;
        }
    }

    private IEnumerator StartQuanXiPea()
    {
        yield return new WaitForSeconds(0.4f);
        AudioClip clip = Resources.Load<AudioClip>("音频/throw");
        AudioSource component = gameObject.GetComponent<AudioSource>();
        component.clip = clip;
        component.Play();
        GameObject original = Resources.Load<GameObject>("子弹/全息豌豆");
        Vector3 position2 = gameObject.transform.position;
        position2.x += -0.3f;
        position2.y += 0.23411f;
        Instantiate(original, position2, Quaternion.identity);
    }

    /// <summary>
    /// Sun types by ID: 1 gives one large sun; 19 gives a large sun plus a 1-in-2 chance of a small
    /// one; 16 gives a small sun; 33 gives small or large depending on zhuangTai. Other IDs routed
    /// through SunFlower give nothing here.
    /// </summary>
    private IEnumerator StartSun()
    {
        yield return new WaitForSeconds(1.2f);
        if (ID == 1)
        {
            GameObject original = Resources.Load<GameObject>("植物预设体/阳光");
            Vector3 position = gameObject.transform.position;
            Instantiate(original, position, Quaternion.identity);
        }
        if (ID == 19)
        {
            GameObject original2 = Resources.Load<GameObject>("植物预设体/阳光");
            Vector3 position2 = gameObject.transform.position;
            Instantiate(original2, position2, Quaternion.identity);
            if (Random.Range(0, 2) == 0)
            {
                Instantiate(Resources.Load<GameObject>("植物预设体/小阳光"), position2, Quaternion.identity);
            }
        }
        if (ID == 16)
        {
            GameObject original3 = Resources.Load<GameObject>("植物预设体/小阳光");
            Vector3 position3 = gameObject.transform.position;
            Instantiate(original3, position3, Quaternion.identity);
        }
        if (ID == 33)
        {
            if (zhuangTai == 0)
            {
                GameObject original4 = Resources.Load<GameObject>("植物预设体/小阳光");
                Vector3 position4 = gameObject.transform.position;
                Instantiate(original4, position4, Quaternion.identity);
            }
            if (zhuangTai == 3)
            {
                GameObject original5 = Resources.Load<GameObject>("植物预设体/阳光");
                Vector3 position5 = gameObject.transform.position;
                Instantiate(original5, position5, Quaternion.identity);
            }
        }
    }

    /// <summary>
    /// Gives 5 large suns 0.1 s apart, plays grow backwards at speed -2, then frees its tile and
    /// destroys itself. The whole sequence takes about 1.63 s after it starts.
    /// </summary>
    private IEnumerator StartPokeSun()
    {
        yield return new WaitForSeconds(0.78f);
        GameObject sun = Resources.Load<GameObject>("植物预设体/阳光");
        Vector3 vc = gameObject.transform.position;
        Instantiate(sun, vc, Quaternion.identity);
        yield return new WaitForSeconds(0.1f);
        Instantiate(sun, vc, Quaternion.identity);
        yield return new WaitForSeconds(0.1f);
        Instantiate(sun, vc, Quaternion.identity);
        yield return new WaitForSeconds(0.1f);
        Instantiate(sun, vc, Quaternion.identity);
        yield return new WaitForSeconds(0.1f);
        Instantiate(sun, vc, Quaternion.identity);
        yield return new WaitForSeconds(0.05f);
        Animator component = transform.Find("body").gameObject.GetComponent<Animator>();
        component.StartPlayback();
        component.Play("anim_grow", 0, 1f);
        component.speed = -2f;
        yield return new WaitForSeconds(0.4f);
        ParticleSystem val = Instantiate(vanishEffect, transform.position, Quaternion.identity);
        val.Play();
        Destroy(val.gameObject, val.main.duration);
        yield return new WaitForSeconds(0.05f);
        GameObject[] array = GameObject.FindGameObjectsWithTag("gezi");
        foreach (GameObject geziGb in array)
        {
            gezi component2 = geziGb.GetComponent<gezi>();
            if (component2.geziX == X && component2.geziY == Y)
            {
                component2.thisPlant = false;
            }
        }
        Destroy(gameObject);
    }

    /// <summary>
    /// Squash jump. The 1.5 s pause gives the sound time to play, the tile is freed and collisions
    /// removed, then it leaps to 3 above and 0.6 left of the target's position at that moment. It
    /// does not track the target afterwards.
    /// </summary>
    private IEnumerator StartWogua(GameObject zombiea)
    {
        AudioClip clipp = Resources.Load<AudioClip>("音频/squash_hmm");
        if (Random.Range(0, 2) == 0)
        {
            clipp = Resources.Load<AudioClip>("音频/squash_hmm2");
        }
        AudioSource component = gameObject.GetComponent<AudioSource>();
        component.clip = clipp;
        component.Play();
        yield return new WaitForSeconds(1.5f);
        GameObject[] array = GameObject.FindGameObjectsWithTag("gezi");
        foreach (GameObject geziGb in array)
        {
            gezi component2 = geziGb.GetComponent<gezi>();
            if (component2.geziX == X && component2.geziY == Y)
            {
                component2.thisPlant = false;
            }
        }
        Destroy(GetComponent<BoxCollider>());
        Destroy(transform.Find("Circle").gameObject);
        Animator component3 = transform.Find("body").gameObject.GetComponent<Animator>();
        component3.speed = 2.5f;
        component3.CrossFade("anim_jumpup", 0f);
        // The target is read only here. When it was destroyed during the 1.5 s wait, the squash
        // lands on its own cell.
        Vector3 position = zombiea != null ? zombiea.transform.position : transform.position + new Vector3(0.6f, 0f, 0f);
        position.y += 3f;
        position.x -= 0.6f;
        // DOLocalMove uses a world position as a local one. The two agree only while the plant has
        // no parent transform.
        transform.DOLocalMove(position, 0.666f).SetEase(Ease.InCubic);
        // ID 36 hangs in the air for an extra 8 s before slamming.
        if (ID == 36)
        {
            yield return new WaitForSeconds(8f);
        }
        yield return new WaitForSeconds(0.8f);
        component3.CrossFade("anim_jumpdown", 0f);
        transform.DOLocalMoveY(position.y - 2.5f, 0.233f).SetEase(Ease.InOutQuad);
        yield return new WaitForSeconds(0.222f);
        clipp = Resources.Load<AudioClip>("音频/gargantuar_thump");
        component.clip = clipp;
        component.Play();
        GameObject[] zombies = GameObject.FindGameObjectsWithTag("Zombie");
        for (int l = 0; l < zombies.Length; l++)
        {
            Zombie zb = zombies[l].GetComponent<Zombie>();
            // The slam hits every zombie in its row from 0.5 behind to 1.3 ahead of where the
            // squash lands.
            if (zb.line == Y && zombies[l].transform.position.x < gameObject.transform.position.x + 1.3f && zombies[l].transform.position.x > gameObject.transform.position.x - 0.5f)
            {
                // Armoured zombies take two hits: one sized to clear armour plus 90% of body HP,
                // then 90% of whatever body HP is left.
                if (zb.oneDefHp > 0)
                {
                    zb.TakeDamage((int)(zb.ZombieHp * 0.9f + zb.oneDefHp), 1);
                }
                zb.TakeDamage((int)(zb.ZombieHp * 0.9f), 1);
            }
        }
        yield return new WaitForSeconds(0.8f);
        Destroy(gameObject);
    }
}
