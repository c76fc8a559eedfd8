/*
 * Drives each placed plant: every frame Update reads the integer ID and calls the matching
 * behaviour method, unless the object is tagged Plating (it follows the pointer) or PlatingCard or
 * guanshang (it does nothing). Most behaviours add Time.deltaTime to liveTime and compare it with
 * shootTime or a fixed delay. They then scan Zombie-tagged objects by line and x window and start
 * a coroutine that plays audio, spawns prefabs, changes Animator states or calls
 * Zombie.TakeDamage. Public fields such as HP, zhuangTai, cishu and isDanxiao carry state between
 * Update and those coroutines, and several mean different things for different IDs. Most removal
 * paths clear thisPlant on the gezi whose geziX and geziY match X and Y before calling Destroy.
 * Start must run first, because it finds the First component on Main Camera that explosions,
 * meigui and suijizhiwu use.
 */
using DG.Tweening;
using System.Collections;
using UnityEngine;

public class Planting : MonoBehaviour
{
    /// <summary>
    /// Template that xingxingguo (ID 14) copies in a ring. objectCount sets how many copies each
    /// ring has, and radius sets their distance from the plant's offset centre.
    /// </summary>
    public GameObject prefab;
    public int objectCount = 10;
    public float radius = 5f;

    /// <summary>
    /// Found by the name "Main Camera" in Start; after that, only its First component is used.
    /// </summary>
    private GameObject kami;

    /// <summary>
    /// First component on that camera. Explosions call its StartShake, meigui (ID 29) reads and
    /// lowers its Sun, and suijizhiwu (ID 25) draws a random index over its plantId array.
    /// </summary>
    private First main;

    /// <summary>
    /// When true, Bomb3x3 skips the camera shake; its explosion sound still plays.
    /// </summary>
    public bool noSharkAndAudio;

    /// <summary>
    /// Particle prefabs instantiated per event. vanishEffect serves several removals, the eye-tree
    /// charge, the bite heal and the meigui hit. vanishEffect2 serves the meigui removal and the
    /// bite, and vanishEffect3 the once-a-second Sun drain. Each copy is destroyed after its main
    /// duration, or after 3 s in StartEyeTree.
    /// </summary>
    public ParticleSystem vanishEffect;
    public ParticleSystem vanishEffect2;
    public ParticleSystem vanishEffect3;
    /// <summary>
    /// Stage counter. For ID 3 it is 0 before the rise, 1 during anim_rise and 2 after anim_armed,
    /// and only 2 lets OnCollisionStay detonate. For ID 33 it moves from 0 to 3 after 90 s, which
    /// switches StartSun from a small sun to a full one.
    /// </summary>
    public int zhuangTai;
    /// <summary>
    /// Selects the behaviour. Update's switch, Start's timer presets and many branches inside
    /// shared methods all test this number.
    /// </summary>
    public int ID;
    /// <summary>
    /// Grid coordinates of the plant. Both are compared with geziX and geziY when its cell is
    /// freed, and Y alone is compared with Zombie.line to decide which zombies share its row.
    /// </summary>
    public int X;
    public int Y;
    public bool potHavePlant;
    public bool plantHavePot;
    /// <summary>
    /// At zero or below, Update frees the cell and destroys the plant, and ID 12 explodes first.
    /// StartLSL raises it by 35 up to maxHP, and ID 6 loses one per shot.
    /// </summary>
    public int HP;
    public bool diai;
    public int plantState;
    /// <summary>
    /// Counter whose meaning depends on ID: ID 14 counts its 0.1 s ticks, and ID 38 counts volleys
    /// since its last four-way burst.
    /// </summary>
    public int cishu;
    /// <summary>
    /// For ID 38, counts volleys since its last zidan3 shot; -1 marks the volley in which that shot
    /// fired.
    /// </summary>
    public int cishu2;
    public int maxHP;
    /// <summary>
    /// Bite period factor for ID 13: HP/maxHP plus 0.21, capped at 1.
    /// </summary>
    public float Hpp;
    /// <summary>
    /// Hpp frozen when a bite starts. It is non-zero while StartLSL runs, which blocks the next
    /// bite, and is reset to 0 at the end of the coroutine.
    /// </summary>
    public float trueHpp;
    /// <summary>
    /// Period in seconds for the timer-based behaviours; zhuzi (ID 40) rewrites it after each shot.
    /// </summary>
    public float shootTime;
    private int liveFps;
    /// <summary>
    /// Per-plant timer advanced by Time.deltaTime in the ID's method and reset to 0 when it fires.
    /// Start presets it so that sun producers first fire after 2 s instead of 24.
    /// </summary>
    public float liveTime;
    /// <summary>
    /// Second timer. SunFlower uses it as total age for the ID 33 upgrade, and meigui uses it for
    /// its one-second Sun drain.
    /// </summary>
    public float liveTime2;
    public Sprite breakImage1;
    public Sprite breakImage2;
    public GameObject zidan;
    public GameObject zidan2;
    public GameObject zidan3;
    public int xifenID;
    /// <summary>
    /// Start sets it to 0 or 1 at random for ID 30 and to 99 for every other ID.
    /// </summary>
    public int shortNutNumber;
    /// <summary>
    /// One-shot guard, so that Poke and suijizhiwu act only once after their delay.
    /// </summary>
    private bool isStart;
    /// <summary>
    /// For ID 34, true while scared, which stops normalShoot. For IDs 35 and 36, true once the
    /// squash attack has started, so Squash returns at once from then on.
    /// </summary>
    public bool isDanxiao;

    private void OnMouseDown()
    {
    }

    /// <summary>
    /// Potato mine detonation (ID 3). Once armed, contact with a Zombie-tagged object crushes
    /// zombies in its row near it, frees its cell, plays its sound and removes the mine.
    /// </summary>
    private void OnCollisionStay(Collision collision)
    {
        if (ID == 3 && collision.gameObject.tag == "Zombie" && zhuangTai == 2)
        {
            main.StartShake(0.6f, 0.15f, 13);
            GameObject mashed = Resources.Load<GameObject>("效果/PotatoMine_mashed");
            Vector3 position = transform.position;
            position.y -= 0.5f;
            // The mashed effect is placed 0.5 below the mine, and its copy is destroyed after
            // 2.666 s.
            Destroy(Instantiate(mashed, position, Quaternion.identity), 2.666f);
            GameObject[] zombies = GameObject.FindGameObjectsWithTag("Zombie");
            for (int i = 0; i < zombies.Length; i++)
            {
                Zombie zombie = zombies[i].GetComponent<Zombie>();
                // Blast zone: the same line as Y, with x strictly between mine x - 0.7 and mine x
                // + 1.5. With the mine at x = 3 this is 2.3 < x < 4.5, so the zone reaches further
                // ahead than behind.
                if (zombie.line == Y && zombies[i].transform.position.x < gameObject.transform.position.x + 1.5f && zombies[i].transform.position.x > gameObject.transform.position.x - 0.7f)
                {
                    // Body plus oneDefHp decides the outcome: up to 1800 the zombie is destroyed
                    // outright, and above that it takes 1800 through TakeDamage. For example, 1500
                    // body with 370 armour totals 1870, so the zombie takes 1800 instead of
                    // vanishing.
                    if (zombie.ZombieHp + zombie.oneDefHp <= 1800)
                    {
                        Destroy(zombies[i]);
                    }
                    if (zombie.ZombieHp + zombie.oneDefHp > 1800)
                    {
                        zombie.TakeDamage(1800, 1);
                    }
                }
            }
            GameObject[] gezis = GameObject.FindGameObjectsWithTag("gezi");
            foreach (GameObject geziGb in gezis)
            {
                gezi cell = geziGb.GetComponent<gezi>();
                // The tile must be freed before the mine is destroyed so the cell can be planted
                // again.
                if (cell.geziX == X && cell.geziY == Y)
                {
                    cell.thisPlant = false;
                }
            }
            gameObject.GetComponent<AudioSource>().Play();
            Destroy(gameObject);
        }
    }

    /// <summary>
    /// Sets defaults from ID and finds the First component; the behaviour methods that use main
    /// rely on this having run.
    /// </summary>
    private void Start()
    {
        // Only ID 30 keeps the random value; integer Random.Range excludes the upper bound, so the
        // value is 0 or 1.
        shortNutNumber = Random.Range(0, 2);
        if (ID != 30)
        {
            shortNutNumber = 99;
        }
        // trueHpp starts at 0 so the first longshelan bite is not blocked, and zhuangTai starts at
        // 0 for the potato mine and ID 33.
        trueHpp = 0f;
        zhuangTai = 0;
        kami = GameObject.Find("Main Camera");
        main = kami.GetComponent<First>();
        // SunFlower fires at liveTime 24, so the preset of 22 starts the first sun 2 s after
        // planting, plus StartSun's 1.2 s wait. ID 32 fires at shootTime, so the preset of 12
        // shortens its first wait by 12 s.
        if (ID == 1 || ID == 16 || ID == 19 || ID == 33)
        {
            liveTime = 22f;
        }
        if (ID == 32)
        {
            liveTime = 12f;
        }
    }

    /// <summary>
    /// Each frame: lower the plant when the pot beneath it is gone, handle death, then run the ID
    /// behaviour or follow the pointer while tagged Plating.
    /// </summary>
    private void Update()
    {
        // Plants raised onto a pot (IDs 4, 39, 30) drop 0.2 units and clear plantHavePot as soon
        // as no pot (ID 16, 17 or 41) is left on their tile. This runs once, because the flag is
        // cleared.
        if (plantHavePot)
        {
            if (ID == 4 || ID == 39 || ID == 30)
            {
                bool hasPot = false;
                GameObject[] plant = gezi.GetGeziPlant(X, Y);
                for (int i = 0; i < plant.Length; i++)
                {
                    if (plant[i] != null)
                    {
                        Planting planting = plant[i].GetComponent<Planting>();
                        if (planting.ID == 16 || planting.ID == 17 || planting.ID == 41)
                        {
                            hasPot = true;
                        }
                    }
                }
                if (!hasPot)
                {
                    Vector3 position = transform.position;
                    position.y -= 0.2f;
                    transform.position = position;
                    plantHavePot = false;
                }
            }
        }
        // Destroy is deferred to the end of the frame, so the tag check and the ID method below
        // still run in the frame of death.
        if (HP <= 0)
        {
            GameObject[] gezis = GameObject.FindGameObjectsWithTag("gezi");
            foreach (GameObject geziGb in gezis)
            {
                gezi cell = geziGb.GetComponent<gezi>();
                if (cell.geziX == X && cell.geziY == Y)
                {
                    cell.thisPlant = false;
                }
            }
            // ID 12 detonates Bomb3x3 around itself when it dies; while alive it only runs Nut's
            // sprite changes.
            if (ID == 12)
            {
                Bomb3x3();
            }
            Destroy(gameObject);
        }
        // Objects tagged PlatingCard or guanshang skip all behaviour; any other tag except Plating
        // runs the switch.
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
            // Several IDs share one method, and those methods branch on ID internally. A new ID
            // must therefore be added both here and to any ID checks inside the method it reuses.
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
                    danxiaogu();
                    // ID 34 shoots only while danxiaogu has not marked it as scared.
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
            // While tagged Plating, the object tracks the pointer in world space with z fixed at
            // 5.
            Vector3 mousePosition = Input.mousePosition;
            Vector3 position = Camera.main.ScreenToWorldPoint(mousePosition);
            position.z = 5f;
            gameObject.transform.position = position;
        }
    }

    /// <summary>
    /// Squash for IDs 35 and 36: pick a target in reach, turn toward it and hand over to
    /// StartWogua, which runs the jump and the hit.
    /// </summary>
    private void Squash()
    {
        if (isDanxiao)
        {
            return;
        }

        bool found = false;
        bool lookLeft = false;
        GameObject result = null;

        foreach (GameObject g in GameObject.FindGameObjectsWithTag("Zombie"))
        {
            Zombie zombie = g.GetComponent<Zombie>();
            // A qualifying zombie is on the same line, has zhuangtai other than 1, has at least 30
            // body HP and is not falseDie. Its x must lie between squash x - 1.9 and squash x +
            // 2.69 and below 9.4, and it must have been alive more than 0.3 s. Each match
            // overwrites result, so the last match in FindGameObjectsWithTag order is chosen.
            if (zombie.line == Y && zombie.zhuangtai != 1 && zombie.ZombieHp >= 30 && !zombie.falseDie &&
                g.transform.position.x < gameObject.transform.position.x + 2.69f &&
                g.transform.position.x > gameObject.transform.position.x - 1.9f &&
                g.transform.position.x < 9.4f && zombie.trueLiveTime > 0.3f)
            {
                found = true;
                result = g;
                // lookLeft means the target is at or behind the squash, which picks the look-left
                // animation.
                lookLeft = g.transform.position.x <= transform.position.x;
            }
        }

        if (!found) return;

        // From here on X reads 12, so later comparisons with X, including the cell lookup in
        // StartWogua, use 12.
        X = 12;
        isDanxiao = true;

        Animator animator = transform.Find("body").gameObject.GetComponent<Animator>();
        animator.speed = 0.75f;
        if (!lookLeft) animator.CrossFade("anim_lookright", 0.05f);
        if (lookLeft) animator.CrossFade("anim_lookleft", 0.05f);

        StartCoroutine(StartWogua(result));
        GetComponent<PlantMaterial>().SetSortingOrder(900);
    }

    /// <summary>
    /// Recomputes each frame whether any zombie is in the three rows Y-1 to Y+1, within the x
    /// window (x - 1.9, x + 2.69), below 9.4 and alive over 0.3 s. The animation changes only on a
    /// transition, so the crossfade is not restarted every frame.
    /// </summary>
    private void danxiaogu()
    {
        bool scared = false;
        GameObject[] zombies = GameObject.FindGameObjectsWithTag("Zombie");
        for (int i = 0; i < zombies.Length; i++)
        {
            Zombie zombie = zombies[i].GetComponent<Zombie>();
            if ((zombie.line == Y || zombie.line == Y - 1 || zombie.line == Y + 1) && zombies[i].transform.position.x < gameObject.transform.position.x + 2.69f && zombies[i].transform.position.x > gameObject.transform.position.x - 1.9f && zombies[i].transform.position.x < 9.4f && zombie.trueLiveTime > 0.3f)
            {
                scared = true;
            }
        }
        if (!isDanxiao && scared)
        {
            isDanxiao = true;
            Animator animator = transform.Find("body").gameObject.GetComponent<Animator>();
            animator.speed = 1f;
            animator.CrossFade("anim_scared", 0.1f);
        }
        if (isDanxiao && !scared)
        {
            isDanxiao = false;
            Animator animator = transform.Find("body").gameObject.GetComponent<Animator>();
            animator.speed = 1f;
            animator.CrossFade("anim_grow", 0.1f);
        }
    }

    /// <summary>
    /// IDs 20 and 21: every shootTime seconds, fire if a zombie on this line lies between x - 0.5
    /// and x + 5.2 and below 9.4; at x = 1 that covers 0.5 to 6.2. The timer resets even when
    /// nothing is found, so the next check waits a full period.
    /// </summary>
    private void PuffShroom()
    {
        liveTime += Time.deltaTime;
        if (liveTime < shootTime)
        {
            return;
        }
        liveTime = 0f;
        GameObject[] zombies = GameObject.FindGameObjectsWithTag("Zombie");
        bool hasTarget = false;
        for (int i = 0; i < zombies.Length; i++)
        {
            Zombie zombie = zombies[i].GetComponent<Zombie>();
            if (Y == zombie.line && zombies[i].transform.position.x < transform.position.x + 5.2f && zombies[i].transform.position.x < 9.4f && zombies[i].transform.position.x > transform.position.x - 0.5f)
            {
                hasTarget = true;
            }
        }
        if (hasTarget)
        {
            Animator animator = gameObject.transform.Find("body").GetComponent<Animator>();
            StartCoroutine(StartXiaoPen());
            animator.CrossFade("anim_shooting", 0.1f);
            animator.speed = 3f;
        }
    }

    private void maoweicao()
    {
        liveTime += Time.deltaTime;
        if (liveTime < shootTime)
        {
            return;
        }
        liveTime = 0f;
        GameObject[] zombies = GameObject.FindGameObjectsWithTag("Zombie");
        bool hasTarget = false;
        for (int i = 0; i < zombies.Length; i++)
        {
            Zombie zombie = zombies[i].GetComponent<Zombie>();
            if (zombie.line == 1 || zombie.line == 2 || zombie.line == 3 || zombie.line == 4 || zombie.line == 5 || zombie.line == 0)
            {
                if (zombies[i].transform.position.x < 9.4f)
                {
                    hasTarget = true;
                }
            }
        }
        if (hasTarget)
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
    /// ID 14: every 0.1 s cishu rises by one, and ticks 1 to 30 each spawn a ring of objectCount
    /// copies of prefab. Once cishu passes 150, about 15 s, the plant frees its cell and removes
    /// itself.
    /// </summary>
    private void xingxingguo()
    {
        // This check comes before the timer. Because Destroy is deferred, the rest of this frame
        // still runs, and after tick 30 that only advances the counter.
        if (cishu > 150)
        {
            ParticleSystem effect = Instantiate(vanishEffect, transform.position, Quaternion.identity);
            effect.Play();
            Destroy(effect.gameObject, effect.main.duration);
            GameObject[] gezis = GameObject.FindGameObjectsWithTag("gezi");
            foreach (GameObject geziGb in gezis)
            {
                gezi cell = geziGb.GetComponent<gezi>();
                if (cell.geziX == X && cell.geziY == Y)
                {
                    cell.thisPlant = false;
                }
            }
            Destroy(gameObject);
        }
        liveTime += Time.deltaTime;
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
                // Copies are spaced 2π/objectCount apart. With objectCount 10 that is 36 degrees,
                // and radius 5 places them 5 units from a centre offset by (0.05, -0.22).
                float angle = j * Mathf.PI * 2f / objectCount;
                Vector3 position = default(Vector3);
                position.x = transform.position.x + 0.05f + Mathf.Cos(angle) * radius;
                position.y = transform.position.y - 0.22f + Mathf.Sin(angle) * radius;
                position.z = 0f;
                GameObject bullet = Instantiate(prefab, position, Quaternion.identity);
                bullet.GetComponent<zidan>().xuanzhuanjiaodu = -120f;
                Vector3 normalized = (new Vector3(transform.position.x + 0.05f, transform.position.y - 0.22f, 0f) - bullet.transform.position).normalized;
                // normalized points from the copy to the centre, so its negation points outward,
                // and LookRotation turns each copy's up axis away from the centre.
                bullet.transform.rotation = Quaternion.LookRotation(Vector3.forward, -normalized);
            }
        }
    }

    /// <summary>
    /// ID 11: after 0.9 s, and only once, plays anim_grow and starts StartPokeSun, which releases
    /// sun and removes the plant.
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
    /// ID 25: after 2 s, replaces itself with a random plant on the same X and Y through
    /// gezi.plantPlant, then destroys itself.
    /// </summary>
    private void suijizhiwu()
    {
        liveTime += Time.deltaTime;
        if (liveTime > 2f && !isStart)
        {
            // Integer Random.Range excludes the maximum, so randomId covers every index of
            // main.plantId.
            int randomId = Random.Range(0, main.plantId.Length);
            isStart = true;
            bool huapen = false;
            GameObject[] plants = GameObject.FindGameObjectsWithTag("LivePlant");
            if (plants != null)
            {
                for (int i = 0; i < plants.Length; i++)
                {
                    Planting planting = plants[i].GetComponent<Planting>();
                    // If a pot (ID 16, 17 or 41) shares this tile, the replacement is told to sit
                    // in a pot so the pot stays in use.
                    if (planting.X == X && planting.Y == Y && (planting.ID == 16 || planting.ID == 17 || planting.ID == 41))
                    {
                        huapen = true;
                    }
                }
            }
            ParticleSystem effect = Instantiate(vanishEffect, transform.position, Quaternion.identity);
            effect.Play();
            Destroy(effect.gameObject, effect.main.duration);
            gezi.plantPlant(X, Y, randomId, huapen);
            Destroy(gameObject);
        }
    }

    /// <summary>
    /// IDs 2, 5, 12 and 30 show damage by swapping the WALLNUT_BODY sprite: breakImage2 below one
    /// third of maxHP, breakImage1 below two thirds. With maxHP 4000 the switches happen under
    /// 1333.33 and 2666.67. This runs every frame and needs the body/WALLNUT_BODY children.
    /// </summary>
    private void Nut()
    {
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
    /// ID 3 arming sequence: 15 s after planting, zhuangTai becomes 1 and anim_rise plays. The
    /// timer then restarts, and 1.8 s later zhuangTai becomes 2 with anim_armed, about 16.8 s in
    /// total. Only then does OnCollisionStay react.
    /// </summary>
    private void potatoMine()
    {
        liveTime += Time.deltaTime;
        if (liveTime >= 15f && zhuangTai == 0)
        {
            liveTime = 0f;
            zhuangTai = 1;
            Animator animator = gameObject.transform.Find("body").GetComponent<Animator>();
            animator.Play("anim_rise");
            animator.speed = 1f;
        }
        if (liveTime >= 1.8f && zhuangTai == 1)
        {
            liveTime = 0f;
            zhuangTai = 2;
            Animator animator = gameObject.transform.Find("body").GetComponent<Animator>();
            animator.CrossFade("anim_armed", 0f);
            animator.speed = 1f;
        }
    }

    /// <summary>
    /// ID 4 fires on a fixed 1.49 s period rather than shootTime. Any zombie on its line below x
    /// 9.4 counts, with no lower bound, so zombies behind it count too.
    /// </summary>
    private void quanxiPea()
    {
        liveTime += Time.deltaTime;
        if (liveTime < 1.49f)
        {
            return;
        }
        liveTime = 0f;
        GameObject[] zombies = GameObject.FindGameObjectsWithTag("Zombie");
        bool hasTarget = false;
        for (int i = 0; i < zombies.Length; i++)
        {
            Zombie zombie = zombies[i].GetComponent<Zombie>();
            if (Y == zombie.line && zombies[i].transform.position.x < 9.4f)
            {
                hasTarget = true;
            }
        }
        if (hasTarget)
        {
            Animator animator = gameObject.transform.Find("tou").GetChild(0).GetComponent<Animator>();
            StartCoroutine(StartQuanXiPea());
            animator.CrossFade("gongji", 0.1f);
            animator.speed = 1.3f;
        }
    }

    /// <summary>
    /// Explosion over the three lines Y-1 to Y+1, with x strictly inside (x - 1.9, x + 2.69).
    /// Cherry uses it for IDs 10 and 23, and Update uses it when ID 12 dies. ID 23 deals limited
    /// damage and freezes; every other caller destroys weaker zombies and hits stronger ones for
    /// 1800.
    /// </summary>
    private void Bomb3x3()
    {
        GameObject huijinPrefab = Resources.Load<GameObject>("植物预设体/huijin");
        GameObject[] zombies = GameObject.FindGameObjectsWithTag("Zombie");
        for (int i = 0; i < zombies.Length; i++)
        {
            // The crumble effect spawns one unit above the zombie's position.
            Vector3 position = zombies[i].transform.position;
            position.y++;
            Zombie zombie = zombies[i].GetComponent<Zombie>();
            if (zombie.line == Y || zombie.line == Y - 1 || zombie.line == Y + 1)
            {
                if (zombies[i].transform.position.x >= gameObject.transform.position.x + 2.69f ||
                    zombies[i].transform.position.x <= gameObject.transform.position.x - 1.9f)
                {
                    continue;
                }

                if (ID == 23)
                {
                    // For ID 23, armoured zombies, or zombies whose body plus armour exceeds 390,
                    // take 390. Unarmoured zombies at 390 or less take 90% of body HP, truncated,
                    // so a 200 HP zombie takes 180.
                    if (zombie.ZombieHp + zombie.oneDefHp > 390 || zombie.oneDefHp > 0)
                    {
                        zombie.TakeDamage(390, 1);
                    }
                    else if (zombie.ZombieHp + zombie.oneDefHp <= 390 && zombie.oneDefHp <= 0)
                    {
                        zombie.TakeDamage((int)(zombie.ZombieHp * 0.9f), 1);
                    }
                    // The freeze raises iceTime to at least 10 unless zhuangtai is 1; a longer
                    // existing iceTime is kept.
                    if (zombie.iceTime <= 10f && zombie.zhuangtai != 1)
                    {
                        zombie.iceTime = 10f;
                    }
                }
                else if (zombie.ZombieHp + zombie.oneDefHp <= 1800)
                {
                    GameObject huijin = Instantiate(huijinPrefab, position, Quaternion.identity);
                    huijin.GetComponent<Animator>().Play("anim_crumble");
                    Destroy(huijin, 4.2f);
                    Destroy(zombies[i]);
                }
                else if (zombie.ZombieHp + zombie.oneDefHp > 1800)
                {
                    zombie.TakeDamage(1800, 1);
                }
            }
        }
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
        // A second pozi copy, scaled to zero, serves as an invisible sound source. It is kept 3.6
        // s, while the visible copies go after 0.7 s and 2 s.
        GameObject boomSound = Instantiate(poziPrefab, transform.position, Quaternion.identity);
        boomSound.transform.localScale = new Vector3(0f, 0f, 0f);
        boomSound.GetComponent<AudioSource>().Play();
        Destroy(pozi, 0.7f);
        Destroy(polizi1, 2f);
        Destroy(polizi2, 2f);
        Destroy(boomSound, 3.6f);
    }

    /// <summary>
    /// ID 39 blast, run every 4.3 s by Cherry2. It damages zombies in the same three-line window as
    /// Bomb3x3, then removes any ID 4 or 39 plant in the eight cells around its own and frees those
    /// cells. The plant itself survives, and there is no camera shake.
    /// </summary>
    private void Bomb33()
    {
        GameObject[] zombies = GameObject.FindGameObjectsWithTag("Zombie");
        for (int i = 0; i < zombies.Length; i++)
        {
            Vector3 position = zombies[i].transform.position;
            position.y++;
            Zombie zombie = zombies[i].GetComponent<Zombie>();
            if (zombie.line == Y || zombie.line == Y - 1 || zombie.line == Y + 1)
            {
                if (zombies[i].transform.position.x < gameObject.transform.position.x + 2.69f && zombies[i].transform.position.x > gameObject.transform.position.x - 1.9f && ID == 39)
                {
                    // Armoured zombies, or zombies whose body plus armour exceeds 110, take 110;
                    // the others take 90% of body HP truncated, so 100 HP becomes 90 damage.
                    if (zombie.ZombieHp + zombie.oneDefHp > 110 || zombie.oneDefHp > 0)
                    {
                        zombie.TakeDamage(110, 1);
                    }
                    else if (zombie.ZombieHp + zombie.oneDefHp <= 110 && zombie.oneDefHp <= 0)
                    {
                        zombie.TakeDamage((int)(zombie.ZombieHp * 0.9f), 1);
                    }
                }
            }
        }
        GameObject[] plants = GameObject.FindGameObjectsWithTag("LivePlant");
        foreach (GameObject liveGb in plants)
        {
            Planting planting = liveGb.GetComponent<Planting>();
            // Neighbour test: X and Y each within one of this plant's, excluding its own cell, and
            // ID 4 or 39.
            if ((planting.Y == Y || planting.Y == Y - 1 || planting.Y == Y + 1) && (planting.X == X || planting.X == X - 1 || planting.X == X + 1) && (planting.X != X || planting.Y != Y) && (planting.ID == 4 || planting.ID == 39))
            {
                GameObject[] gezis = GameObject.FindGameObjectsWithTag("gezi");
                foreach (GameObject geziGb in gezis)
                {
                    gezi cell = geziGb.GetComponent<gezi>();
                    if (cell.geziX == planting.X && cell.geziY == planting.Y)
                    {
                        cell.thisPlant = false;
                    }
                }
                Destroy(planting.gameObject);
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
    /// ID 32 starts StartEyeTree every shootTime seconds without checking for targets; the
    /// coroutine picks its targets itself.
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
    /// ID 34: every shootTime seconds, fires through StartShoot if a zombie on its line lies
    /// between x - 0.5 and 9.4.
    /// </summary>
    private void normalShoot()
    {
        liveTime += Time.deltaTime;
        if (liveTime < shootTime)
        {
            return;
        }
        liveTime = 0f;
        GameObject[] zombies = GameObject.FindGameObjectsWithTag("Zombie");
        bool hasTarget = false;
        for (int i = 0; i < zombies.Length; i++)
        {
            Zombie zombie = zombies[i].GetComponent<Zombie>();
            if (Y == zombie.line && zombies[i].transform.position.x < 9.4f && zombies[i].transform.position.x > transform.position.x - 0.5f)
            {
                hasTarget = true;
            }
        }
        if (hasTarget)
        {
            StartCoroutine(StartShoot());
        }
    }

    /// <summary>
    /// IDs 8, 22 and 24 use the same target test as normalShoot. On a match, the shooting animation
    /// runs at 2.4x, and StartPeaCher releases the zidan after 0.42 s.
    /// </summary>
    private void PeaCher()
    {
        liveTime += Time.deltaTime;
        if (liveTime < shootTime)
        {
            return;
        }
        liveTime = 0f;
        GameObject[] zombies = GameObject.FindGameObjectsWithTag("Zombie");
        bool hasTarget = false;
        for (int i = 0; i < zombies.Length; i++)
        {
            Zombie zombie = zombies[i].GetComponent<Zombie>();
            if (Y == zombie.line && zombies[i].transform.position.x < 9.4f && zombies[i].transform.position.x > transform.position.x - 0.5f)
            {
                hasTarget = true;
            }
        }
        if (hasTarget)
        {
            Animator animator = gameObject.transform.Find("body").GetComponent<Animator>();
            StartCoroutine(StartPeaCher());
            animator.CrossFade("anim_shooting", 0.1f);
            animator.speed = 2.4f;
        }
    }

    /// <summary>
    /// ID 40 alternates its period after each shot, from 1.33 s to 3.33 s and back. The test uses
    /// exact float equality, so shootTime must start at one of these two values. Otherwise the shot
    /// still fires, but the period never changes and gongji is not crossfaded.
    /// </summary>
    private void zhuzi()
    {
        liveTime += Time.deltaTime;
        if (liveTime < shootTime)
        {
            return;
        }
        liveTime = 0f;
        GameObject[] zombies = GameObject.FindGameObjectsWithTag("Zombie");
        bool hasTarget = false;
        for (int i = 0; i < zombies.Length; i++)
        {
            Zombie zombie = zombies[i].GetComponent<Zombie>();
            if (Y == zombie.line && zombies[i].transform.position.x < 9.4f && zombies[i].transform.position.x > transform.position.x - 0.5f)
            {
                hasTarget = true;
            }
        }
        if (hasTarget)
        {
            Animator animator = GetComponent<Animator>();
            StartCoroutine(StartZhuzi());
            if (shootTime == 1.33f)
            {
                shootTime = 3.33f;
                animator.CrossFade("gongji", 0.1f);
                animator.speed = 1f;
            }
            else if (shootTime == 3.33f)
            {
                shootTime = 1.33f;
                animator.CrossFade("gongji", 0.1f);
                animator.speed = 1f;
            }
        }
    }

    /// <summary>
    /// ID 31 uses the same target test. StartShiliu releases the spread after 0.27 s and returns to
    /// idle 0.12 s later.
    /// </summary>
    private void Shiliu()
    {
        liveTime += Time.deltaTime;
        if (liveTime < shootTime)
        {
            return;
        }
        liveTime = 0f;
        GameObject[] zombies = GameObject.FindGameObjectsWithTag("Zombie");
        bool hasTarget = false;
        for (int i = 0; i < zombies.Length; i++)
        {
            Zombie zombie = zombies[i].GetComponent<Zombie>();
            if (Y == zombie.line && zombies[i].transform.position.x < 9.4f && zombies[i].transform.position.x > transform.position.x - 0.5f)
            {
                hasTarget = true;
            }
        }
        if (hasTarget)
        {
            Animator animator = gameObject.transform.Find("body").GetComponent<Animator>();
            StartCoroutine(StartShiliu());
            animator.CrossFade("anim_shooting", 0.2f);
            animator.speed = 2.4f;
        }
    }

    /// <summary>
    /// Pot IDs 16, 17 and 41 record whether their cell holds a plant other than a pot. Entries with
    /// ID 30, 4, 39 or 11 set the flag back to false when met, so with mixed occupants the order
    /// returned by gezi.GetGeziPlant decides. The local shadows the field until the last line.
    /// </summary>
    private void huaPen()
    {
        bool potHavePlant = false;
        GameObject[] plant = gezi.GetGeziPlant(X, Y);
        for (int i = 0; i < plant.Length; i++)
        {
            if (plant[i] != null)
            {
                Planting planting = plant[i].GetComponent<Planting>();
                if (planting.ID != 16 && planting.ID != 17 && planting.ID != 41)
                {
                    potHavePlant = true;
                }
                if (planting.ID == 30 || planting.ID == 4 || planting.ID == 39 || planting.ID == 11)
                {
                    potHavePlant = false;
                }
            }
        }
        this.potHavePlant = potHavePlant;
    }

    /// <summary>
    /// ID 9 uses the same target test; StartPeaCherFour plays the animation and fires four times.
    /// </summary>
    private void PeaCherFour()
    {
        liveTime += Time.deltaTime;
        if (liveTime < shootTime)
        {
            return;
        }
        liveTime = 0f;
        GameObject[] zombies = GameObject.FindGameObjectsWithTag("Zombie");
        bool hasTarget = false;
        for (int i = 0; i < zombies.Length; i++)
        {
            Zombie zombie = zombies[i].GetComponent<Zombie>();
            if (Y == zombie.line && zombies[i].transform.position.x < 9.4f && zombies[i].transform.position.x > transform.position.x - 0.5f)
            {
                hasTarget = true;
            }
        }
        if (hasTarget)
        {
            StartCoroutine(StartPeaCherFour());
        }
    }

    /// <summary>
    /// ID 29 costs 10 Sun each second while alive and removes itself once Sun is 99 or less. For
    /// example, at 105 Sun the next drain leaves 95, and the following frame frees the cell and
    /// destroys the plant. It attacks every shootTime seconds when a zombie on its line lies
    /// between x - 0.5 and x + 4.39 and below 9.4.
    /// </summary>
    private void meigui()
    {
        if (main.Sun <= 99)
        {
            GameObject[] gezis = GameObject.FindGameObjectsWithTag("gezi");
            foreach (GameObject geziGb in gezis)
            {
                gezi cell = geziGb.GetComponent<gezi>();
                if (cell.geziX == X && cell.geziY == Y)
                {
                    cell.thisPlant = false;
                }
            }
            ParticleSystem effect = Instantiate(vanishEffect2, transform.position, Quaternion.identity);
            effect.Play();
            Destroy(effect.gameObject, effect.main.duration);
            // Destroy is deferred, so the drain and attack below still run in this frame.
            Destroy(gameObject);
        }
        liveTime += Time.deltaTime;
        liveTime2 += Time.deltaTime;
        if (liveTime2 >= 1f)
        {
            ParticleSystem effect = Instantiate(vanishEffect3, transform.position, Quaternion.identity);
            effect.Play();
            Destroy(effect.gameObject, effect.main.duration);
            liveTime2 = 0f;
            main.Sun -= 10;
        }
        if (liveTime >= shootTime)
        {
            liveTime = 0f;
            GameObject[] zombies = GameObject.FindGameObjectsWithTag("Zombie");
            bool hasTarget = false;
            for (int k = 0; k < zombies.Length; k++)
            {
                Zombie zombie = zombies[k].GetComponent<Zombie>();
                if (Y == zombie.line && zombies[k].transform.position.x < 9.4f && zombies[k].transform.position.x > transform.position.x - 0.5f && zombies[k].transform.position.x < transform.position.x + 4.39f)
                {
                    hasTarget = true;
                }
            }
            if (hasTarget)
            {
                StartCoroutine(StartMG());
            }
        }
    }

    /// <summary>
    /// ID 13 bites faster when hurt, because the wait is shootTime * Hpp. With HP 300 of 1000, Hpp
    /// is 0.51, so a 2 s shootTime gives 1.02 s; at 790 HP or more, Hpp is capped at 1. While
    /// trueHpp is non-zero a bite is in progress and no new one starts, though liveTime keeps
    /// growing.
    /// </summary>
    private void longshelan()
    {
        Hpp = (float)HP / maxHP + 0.21f;
        if (Hpp > 1f)
        {
            Hpp = 1f;
        }
        liveTime += Time.deltaTime;
        if (!(liveTime >= shootTime * Hpp) || trueHpp != 0f)
        {
            return;
        }
        liveTime = 0f;
        GameObject[] zombies = GameObject.FindGameObjectsWithTag("Zombie");
        bool hasTarget = false;
        for (int i = 0; i < zombies.Length; i++)
        {
            Zombie zombie = zombies[i].GetComponent<Zombie>();
            if (Y == zombie.line && zombies[i].transform.position.x < 9.4f && zombies[i].transform.position.x > transform.position.x - 0.5f && zombies[i].transform.position.x < transform.position.x + 4.39f)
            {
                hasTarget = true;
            }
        }
        if (hasTarget)
        {
            trueHpp = Hpp;
            StartCoroutine(StartLSL());
        }
    }

    /// <summary>
    /// IDs 0, 6, 7, 26, 27 and 28: every shootTime seconds, if a zombie on this line lies between x
    /// - 0.5 and 9.4, play gongji on the first child of tou and start StartPeaShooter.
    /// </summary>
    private void PeaShooter()
    {
        liveTime += Time.deltaTime;
        if (liveTime < shootTime)
        {
            return;
        }
        liveTime = 0f;
        GameObject[] zombies = GameObject.FindGameObjectsWithTag("Zombie");
        bool hasTarget = false;
        for (int i = 0; i < zombies.Length; i++)
        {
            Zombie zombie = zombies[i].GetComponent<Zombie>();
            if (Y == zombie.line && zombies[i].transform.position.x < 9.4f && zombies[i].transform.position.x > transform.position.x - 0.5f)
            {
                hasTarget = true;
            }
        }
        if (hasTarget)
        {
            Animator animator = gameObject.transform.Find("tou").GetChild(0).GetComponent<Animator>();
            StartCoroutine(StartPeaShooter());
            animator.CrossFade("gongji", 0.1f);
            animator.speed = 1.3f;
        }
    }

    /// <summary>
    /// IDs 37 and 38 use the same test and trigger with a slightly slower animation;
    /// StartGaPeaShooter fires the volley.
    /// </summary>
    private void GaPeaShooter()
    {
        liveTime += Time.deltaTime;
        if (liveTime < shootTime)
        {
            return;
        }
        liveTime = 0f;
        GameObject[] zombies = GameObject.FindGameObjectsWithTag("Zombie");
        bool hasTarget = false;
        for (int i = 0; i < zombies.Length; i++)
        {
            Zombie zombie = zombies[i].GetComponent<Zombie>();
            if (Y == zombie.line && zombies[i].transform.position.x < 9.4f && zombies[i].transform.position.x > transform.position.x - 0.5f)
            {
                hasTarget = true;
            }
        }
        if (hasTarget)
        {
            Animator animator = gameObject.transform.Find("tou").GetChild(0).GetComponent<Animator>();
            StartCoroutine(StartGaPeaShooter());
            animator.CrossFade("gongji", 0.1f);
            animator.speed = 1.2f;
        }
    }

    /// <summary>
    /// IDs 1, 16, 19 and 33: every 24 s, start StartSun and flash the material. liveTime2 is never
    /// reset here, so it measures total age; after 90 s, ID 33 moves to zhuangTai 3 and plays
    /// anim_grow once.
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
    /// IDs 10 and 23 explode through Bomb3x3 1.01 s after planting, then free the cell and remove
    /// the plant.
    /// </summary>
    private void Cherry()
    {
        liveFps++;
        liveTime += Time.deltaTime;
        if (liveTime >= 1.01f)
        {
            liveTime = 0f;
            Bomb3x3();
            GameObject[] gezis = GameObject.FindGameObjectsWithTag("gezi");
            foreach (GameObject geziGb in gezis)
            {
                gezi cell = geziGb.GetComponent<gezi>();
                if (cell.geziX == X && cell.geziY == Y)
                {
                    cell.thisPlant = false;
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
    /// ID 39 does not remove itself: every 4.3 s it runs Bomb33 and restarts anim_explode from the
    /// start on layer 0.
    /// </summary>
    private void Cherry2()
    {
        liveFps++;
        liveTime += Time.deltaTime;
        if (liveTime >= 4.3f)
        {
            liveTime = 0f;
            Bomb33();
            Animator animator = transform.Find("tou").gameObject.GetComponent<Animator>();
            animator.speed = 1f;
            animator.Play("anim_explode", 0, 0f);
        }
    }

    /// <summary>
    /// Waits 0.5686 s, plays the throw clip on the plant's AudioSource and spawns one zidan at
    /// (+0.91, +0.575) assigned to line Y. The clip is loaded from Resources on each shot.
    /// </summary>
    private IEnumerator StartZhuzi()
    {
        yield return new WaitForSeconds(0.5686f);
        AudioClip clip = Resources.Load<AudioClip>("音频/throw");
        AudioSource audioSource = gameObject.GetComponent<AudioSource>();
        audioSource.clip = clip;
        audioSource.Play();
        Vector3 position = gameObject.transform.position;
        position.x += 0.91f;
        position.y += 0.575f;
        Instantiate(zidan, position, Quaternion.identity).GetComponent<zidan>().Line = Y;
    }

    /// <summary>
    /// After 0.27 s, spawns several copies at (+0.5, -0.387). Each has Line Y and a random
    /// whole-degree tilt from -25 to 24, since integer Random.Range excludes 25.
    /// </summary>
    private IEnumerator StartShiliu()
    {
        yield return new WaitForSeconds(0.27f);
        AudioClip clip = Resources.Load<AudioClip>("音频/throw");
        AudioSource audioSource = gameObject.GetComponent<AudioSource>();
        audioSource.clip = clip;
        audioSource.Play();
        Vector3 position = gameObject.transform.position;
        position.x += 0.5f;
        position.y -= 0.387f;
        for (int i = 0; i < Random.Range(2, 5); i++)
        {
            GameObject bullet = Instantiate(zidan, position, Quaternion.identity);
            bullet.GetComponent<zidan>().Line = Y;
            bullet.transform.rotation = Quaternion.Euler(0f, 0f, Random.Range(-25, 25));
        }

        // After 0.12 s, the body returns to anim_idle at normal speed.
        yield return new WaitForSeconds(0.12f);
        Animator animator = transform.Find("body").GetComponent<Animator>();
        animator.CrossFade("anim_idle", 0.1f);
        animator.speed = 1f;
    }

    /// <summary>
    /// Releases one zidan 0.42 s into the shooting animation from (+0.03, +0.757) with yundongState
    /// 1. After 1.1 s it sets a random animator speed between 0.95 and 1.06.
    /// </summary>
    private IEnumerator StartPeaCher()
    {
        yield return new WaitForSeconds(0.42f);
        AudioClip clip = Resources.Load<AudioClip>("音频/throw2");
        AudioSource audioSource = gameObject.GetComponent<AudioSource>();
        audioSource.clip = clip;
        audioSource.Play();
        Vector3 position = gameObject.transform.position;
        position.x += 0.03f;
        position.y += 0.757f;
        zidan bullet = Instantiate(zidan, position, Quaternion.identity).GetComponent<zidan>();
        bullet.Line = Y;
        bullet.yundongState = 1;
        yield return new WaitForSeconds(1.1f);
        Transform body = transform.Find("body");
        float speed = Random.Range(0.95f, 1.06f);
        body.GetComponent<Animator>().speed = speed;
    }

    /// <summary>
    /// Starts the shooting animation itself, fires one zidan from (+0.65, 0) after 0.27 s, and
    /// randomises the animator speed 0.28 s later.
    /// </summary>
    private IEnumerator StartShoot()
    {
        Transform body = gameObject.transform.Find("body");
        Animator animator = body.GetComponent<Animator>();
        animator.CrossFade("anim_shooting", 0.1f);
        animator.speed = 2.4f;
        yield return new WaitForSeconds(0.27f);
        AudioClip clip = Resources.Load<AudioClip>("音频/throw2");
        AudioSource audioSource = gameObject.GetComponent<AudioSource>();
        audioSource.clip = clip;
        audioSource.Play();
        Vector3 position = gameObject.transform.position;
        position.x += 0.65f;
        position.y += 0f;
        Instantiate(zidan, position, Quaternion.identity).GetComponent<zidan>().Line = Y;
        yield return new WaitForSeconds(0.28f);
        float speed = Random.Range(0.95f, 1.06f);
        animator.speed = speed;
    }

    /// <summary>
    /// Charge effect, then a 1.5 s wait, then the shooting animation, then six strikes at 1.92,
    /// 2.07, 2.22, 2.37, 2.52 and 2.67 s; the body returns to idle at about 3.02 s.
    /// </summary>
    private IEnumerator StartEyeTree()
    {
        ParticleSystem effect = Instantiate(vanishEffect, transform.position, Quaternion.identity);
        effect.Play();
        Destroy(effect.gameObject, 3f);
        yield return new WaitForSeconds(1.5f);
        Animator animator = gameObject.transform.Find("body").GetComponent<Animator>();
        animator.CrossFade("anim_shooting", 0.1f);
        animator.speed = 2.4f;
        yield return new WaitForSeconds(0.42f);
        AudioClip clip = Resources.Load<AudioClip>("音频/throw");
        AudioSource audioSource = gameObject.GetComponent<AudioSource>();
        audioSource.clip = clip;
        audioSource.Play();
        // The zombie list is taken once, so zombies that appear during the six rounds are not
        // considered.
        GameObject[] zombies = GameObject.FindGameObjectsWithTag("Zombie");
        for (int i = 0; i < 6; i++)
        {
            GameObject zombie = null;
            // Each round picks the zombie with the smallest x at or below 15 that has more than 60
            // body HP, has zhuangtai other than 1 and is not falseDie. Because the test uses <=,
            // ties go to the zombie later in the list.
            float distance = 15f;
            for (int j = 0; j < zombies.Length; j++)
            {
                // A zombie destroyed since the list was taken is skipped.
                if (zombies[j] == null)
                {
                    continue;
                }
                Zombie z = zombies[j].GetComponent<Zombie>();
                if (zombies[j].transform.position.x <= distance && z.ZombieHp > 60 && z.zhuangtai != 1 && !z.falseDie)
                {
                    distance = zombies[j].transform.position.x;
                    zombie = zombies[j];
                }
            }

            if (zombie != null)
            {
                Zombie zz = zombie.GetComponent<Zombie>();
                // Any armour layer present is first cut to 1 and hit for 1; then body HP is set to
                // 10 and hit for 8. A body value of 10 is below the 60 threshold, so a struck
                // zombie is not picked again unless something raises its HP.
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
                zz.ZombieHp = 10;
                zz.TakeDamage(8, 1);
            }
            yield return new WaitForSeconds(0.15f);
        }
        yield return new WaitForSeconds(0.2f);
        Transform body = transform.Find("body");
        float speed = Random.Range(0.95f, 1.06f);
        Animator idleAnimator = body.GetComponent<Animator>();
        idleAnimator.speed = speed;
        idleAnimator.CrossFade("anim_idle", 0.1f);
    }

    /// <summary>
    /// Four shots from (+0.03, +0.757) with yundongState 1, at 0.42, 0.68, 0.94 and 1.20 s. After
    /// each shot but the last it waits 0.1 s, and before each shot but the first it waits 0.16 s,
    /// re-entering anim_shooting at a normalized-time offset. The speed is randomised 1.1 s after
    /// the last shot.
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
            AudioSource audioSource = gameObject.GetComponent<AudioSource>();
            audioSource.clip = clip;
            audioSource.Play();
            Vector3 position = gameObject.transform.position;
            position.x += 0.03f;
            position.y += 0.757f;
            zidan bullet = Instantiate(zidan, position, Quaternion.identity).GetComponent<zidan>();
            bullet.Line = Y;
            bullet.yundongState = 1;

            if (i != 3)
            {
                animator.CrossFade("anim_shooting", 0.1f, -1, 0.10810811f);
                yield return new WaitForSeconds(0.1f);
            }
        }
        yield return new WaitForSeconds(1.1f);
        float speed = Random.Range(0.95f, 1.06f);
        body.GetComponent<Animator>().speed = speed;
    }

    /// <summary>
    /// Two shots from the same point (-0.1, +0.45), at 0.22 s and 0.66 s, with a quick
    /// idle-then-shooting crossfade between them. Idle and a random speed follow at 0.96 s, and the
    /// second shot replays the clip set for the first.
    /// </summary>
    private IEnumerator StartMaoweicao()
    {
        Transform body = gameObject.transform.Find("body");
        Animator animator = body.GetComponent<Animator>();
        animator.CrossFade("anim_shooting", 0.16f);
        animator.speed = 2.8f;
        yield return new WaitForSeconds(0.22f);
        AudioClip clip = Resources.Load<AudioClip>("音频/throw");
        AudioSource audioSource = gameObject.GetComponent<AudioSource>();
        audioSource.clip = clip;
        audioSource.Play();
        GameObject pea = zidan;
        Vector3 position = gameObject.transform.position;
        position.x += -0.1f;
        position.y += 0.45f;
        Instantiate(pea, position, Quaternion.identity).GetComponent<zidan>().Line = Y;
        yield return new WaitForSeconds(0.22f);
        animator.CrossFade("anim_idle", 0.001f);
        animator.CrossFade("anim_shooting", 0.05f);
        yield return new WaitForSeconds(0.22f);
        audioSource.Play();
        Instantiate(pea, position, Quaternion.identity).GetComponent<zidan>().Line = Y;
        yield return new WaitForSeconds(0.3f);
        float speed = Random.Range(0.95f, 1.06f);
        Animator idleAnimator = body.GetComponent<Animator>();
        idleAnimator.CrossFade("anim_idle", 0.15f);
        idleAnimator.speed = speed;
    }

    /// <summary>
    /// Single-shot variant for ID 18: one zidan at 0.22 s, then idle with a random speed at 0.52 s.
    /// </summary>
    private IEnumerator StartMaoweicao2()
    {
        Transform body = gameObject.transform.Find("body");
        Animator animator = body.GetComponent<Animator>();
        animator.CrossFade("anim_shooting", 0.16f);
        animator.speed = 2.8f;
        yield return new WaitForSeconds(0.22f);
        AudioClip clip = Resources.Load<AudioClip>("音频/throw");
        AudioSource audioSource = gameObject.GetComponent<AudioSource>();
        audioSource.clip = clip;
        audioSource.Play();
        GameObject pea = zidan;
        Vector3 position = gameObject.transform.position;
        position.x += -0.1f;
        position.y += 0.45f;
        Instantiate(pea, position, Quaternion.identity).GetComponent<zidan>().Line = Y;
        yield return new WaitForSeconds(0.3f);
        float speed = Random.Range(0.95f, 1.06f);
        Animator idleAnimator = body.GetComponent<Animator>();
        idleAnimator.CrossFade("anim_idle", 0.15f);
        idleAnimator.speed = speed;
    }

    /// <summary>
    /// The bite is timed by the frozen trueHpp: the animation runs at 3/trueHpp, and each half
    /// waits 0.33 * trueHpp. With trueHpp 0.51, the speed is about 5.9 and each wait about 0.17 s.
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
            // Every zombie on the line between x - 0.5 and x + 4.39, and below 9.4, takes 20, not
            // only the nearest one.
            if (Y == zb.line && zombies[i].transform.position.x < 9.4f && zombies[i].transform.position.x > transform.position.x - 0.5f && zombies[i].transform.position.x < transform.position.x + 4.39f)
            {
                zb.TakeDamage(20, 0);
            }
        }
        Vector3 bitePosition = transform.position;
        bitePosition.y += 0f;
        bitePosition.x += 1.3f;
        ParticleSystem biteEffect = Instantiate(vanishEffect2, bitePosition, Quaternion.identity);
        biteEffect.Play();
        Destroy(biteEffect.gameObject, biteEffect.main.duration);
        gameObject.GetComponent<AudioSource>().Play();
        // The heal effect shows only when HP is below maxHP. HP then rises by 35 and is clamped,
        // so 980 of 1000 becomes 1000.
        if (HP != maxHP)
        {
            Vector3 healPosition = transform.position;
            healPosition.y += 0.8f;
            ParticleSystem healEffect = Instantiate(vanishEffect, healPosition, Quaternion.identity);
            healEffect.Play();
            Destroy(healEffect.gameObject, healEffect.main.duration);
        }
        HP += 35;
        if (HP >= maxHP)
        {
            HP = maxHP;
        }
        yield return new WaitForSeconds(0.33f * trueHpp);
        anim.speed = 1f;
        anim.CrossFade("anim_idle", 0.1f * trueHpp, -1, 0f);
        // Clearing trueHpp lets longshelan start the next bite.
        trueHpp = 0f;
    }

    /// <summary>
    /// Attack sequence for ID 29: anim_gongji starts, the sound plays at 0.3 s, an effect appears 3
    /// units ahead at 0.4 s, and damage lands at 0.49 s on zombies in the same window meigui
    /// tested.
    /// </summary>
    private IEnumerator StartMG()
    {
        Transform body = gameObject.transform.Find("body");
        Animator animator = body.GetComponent<Animator>();
        animator.CrossFade("anim_gongji", 0.1f);
        yield return new WaitForSeconds(0.3f);
        GetComponent<AudioSource>().Play();
        yield return new WaitForSeconds(0.1f);
        Vector3 position = transform.position;
        position.y += 0f;
        position.x += 3f;
        ParticleSystem effect = Instantiate(vanishEffect, position, Quaternion.identity);
        effect.Play();
        Destroy(effect.gameObject, effect.main.duration);
        yield return new WaitForSeconds(0.09f);
        // The zombie list is taken at 0.49 s, so zombies that left the window during the wind-up
        // are not hit.
        GameObject[] zombies = GameObject.FindGameObjectsWithTag("Zombie");
        for (int i = 0; i < zombies.Length; i++)
        {
            Zombie zombie = zombies[i].GetComponent<Zombie>();
            if (Y == zombie.line && zombies[i].transform.position.x < 9.4f && zombies[i].transform.position.x > transform.position.x - 0.5f && zombies[i].transform.position.x < transform.position.x + 4.39f)
            {
                // Zombies above 300 body HP take 300, and the others take 90% truncated.
                // Armour is not included in this check.
                if (zombie.ZombieHp > 300)
                {
                    zombie.TakeDamage(300, 0);
                }
                else if (zombie.ZombieHp <= 300)
                {
                    zombie.TakeDamage((int)(zombie.ZombieHp * 0.9f), 0);
                }
            }
        }
    }

    /// <summary>
    /// Fires one zidan after 0.2 s from (+0.65, -0.46411) with isXiaopen set, then returns to idle
    /// at a random speed 0.15 s later.
    /// </summary>
    private IEnumerator StartXiaoPen()
    {
        yield return new WaitForSeconds(0.2f);
        AudioClip clip = Resources.Load<AudioClip>("音频/puff");
        AudioSource audioSource = gameObject.GetComponent<AudioSource>();
        audioSource.clip = clip;
        audioSource.Play();
        Vector3 position = gameObject.transform.position;
        position.x += 0.65f;
        position.y -= 0.46411f;
        zidan bullet = Instantiate(zidan, position, Quaternion.identity).GetComponent<zidan>();
        bullet.Line = Y;
        bullet.isXiaopen = true;
        yield return new WaitForSeconds(0.15f);
        transform.Find("body").GetComponent<Animator>().CrossFade("anim_idle", 0.1f);
        transform.Find("body").GetComponent<Animator>().speed = Random.Range(0.95f, 1.06f);
    }

    /// <summary>
    /// One volley of up to four zidan, 0.22 s apart, starting 0.3 s after the trigger. For ID 38,
    /// two counters add extra shots. Starting from 0 and 0, four-way bursts fire on volleys 2, 4, 6
    /// and 8, and zidan3 fires on volleys 5 and 10; a zidan3 volley skips the burst check.
    /// </summary>
    private IEnumerator StartGaPeaShooter()
    {
        yield return new WaitForSeconds(0.3f);
        if (ID == 38)
        {
            // Setting cishu2 to -1 marks this volley, and after the increment at the end the count
            // restarts at 0.
            if (cishu2 >= 4)
            {
                cishu2 = -1;
                AudioClip clip = Resources.Load<AudioClip>("音频/throw");
                AudioSource audioSource = gameObject.GetComponent<AudioSource>();
                audioSource.clip = clip;
                audioSource.Play();
                Vector3 position = gameObject.transform.position;
                position.x += 0.69f;
                position.y += 0.23411f;
                Instantiate(zidan3, position, Quaternion.identity).GetComponent<zidan>().Line = Y;
            }
            // The burst is skipped in a zidan3 volley. Otherwise, with cishu at 1 or more, it
            // fires four zidan2 turned 45, -45, 90 and -90 degrees with yundongState 4, and cishu
            // of -1 becomes 0 after the volley.
            if (cishu >= 1 && cishu2 != -1)
            {
                cishu = -1;
                for (int i = 0; i < 4; i++)
                {
                    AudioClip clip = Resources.Load<AudioClip>("音频/throw");
                    AudioSource audioSource = gameObject.GetComponent<AudioSource>();
                    audioSource.clip = clip;
                    audioSource.Play();
                    Vector3 position = gameObject.transform.position;
                    position.x += 0.69f;
                    position.y += 0.23411f;
                    GameObject bulletGb = Instantiate(zidan2, position, Quaternion.identity);
                    zidan bullet = bulletGb.GetComponent<zidan>();
                    bullet.Line = Y;
                    bullet.yundongState = 4;
                    if (i == 0)
                    {
                        bulletGb.transform.eulerAngles = new Vector3(0f, 0f, 45f);
                    }
                    if (i == 1)
                    {
                        bulletGb.transform.eulerAngles = new Vector3(0f, 0f, -45f);
                    }
                    if (i == 2)
                    {
                        bulletGb.transform.eulerAngles = new Vector3(0f, 0f, 90f);
                    }
                    if (i == 3)
                    {
                        bulletGb.transform.eulerAngles = new Vector3(0f, 0f, -90f);
                    }
                }
            }
        }
        for (int i = 0; i < 4; i++)
        {
            // In a zidan3 volley the first regular slot only waits, so three regular shots follow.
            if (cishu2 == -1 && i == 0)
            {
                yield return new WaitForSeconds(0.22f);
                continue;
            }

            AudioClip clip = Resources.Load<AudioClip>("音频/throw");
            AudioSource audioSource = gameObject.GetComponent<AudioSource>();
            audioSource.clip = clip;
            audioSource.Play();
            GameObject generationZidan = zidan;
            bool isPurple = false;
            // ID 38 picks zidan or zidan2 with equal chance for each shot, and a zidan2 shot gets
            // yundongState 3 half the time. Other IDs always use zidan.
            if (ID == 38)
            {
                int pick = Random.Range(0, 2);
                if (pick == 0)
                {
                    generationZidan = zidan;
                }
                if (pick == 1)
                {
                    generationZidan = zidan2;
                    isPurple = true;
                }
            }

            Vector3 position = gameObject.transform.position;
            position.x += 0.69f;
            position.y += 0.23411f;
            zidan bullet = Instantiate(generationZidan, position, Quaternion.identity).GetComponent<zidan>();
            if (Random.Range(0, 2) == 0 && isPurple)
            {
                bullet.yundongState = 3;
            }

            bullet.Line = Y;
            yield return new WaitForSeconds(0.22f);
        }

        // The counters advance for every ID, but only ID 38 reads them.
        cishu++;
        cishu2++;
    }

    /// <summary>
    /// Fires 0.4 s after the trigger from (+0.65, +0.23411).
    /// </summary>
    private IEnumerator StartPeaShooter()
    {
        yield return new WaitForSeconds(0.4f);
        AudioClip clip = Resources.Load<AudioClip>("音频/throw");
        AudioSource audioSource = gameObject.GetComponent<AudioSource>();
        audioSource.clip = clip;
        audioSource.Play();
        Vector3 position = gameObject.transform.position;
        position.x += 0.65f;
        position.y += 0.23411f;
        zidan bullet = Instantiate(zidan, position, Quaternion.identity).GetComponent<zidan>();
        bullet.Line = Y;
        // ID 27 sets this zidan's speed to 5.555 and adds a zidan2 at speed 7.777 from the same
        // point.
        if (ID == 27)
        {
            bullet.speed = 5.555f;
            zidan bullet2 = Instantiate(zidan2, position, Quaternion.identity).GetComponent<zidan>();
            bullet2.Line = Y;
            bullet2.speed = 7.777f;
        }
        // ID 6 flashes and pays one HP per shot, so Update's HP check removes it once the shots,
        // together with any other damage, bring HP to zero.
        if (ID == 6)
        {
            GetComponent<PlantMaterial>().StartFlash2();
            HP--;
        }
    }

    /// <summary>
    /// Loads the prefab by path on each call and spawns it at (-0.3, +0.23411) 0.4 s after the
    /// trigger.
    /// </summary>
    private IEnumerator StartQuanXiPea()
    {
        yield return new WaitForSeconds(0.4f);
        AudioClip clip = Resources.Load<AudioClip>("音频/throw");
        AudioSource audioSource = gameObject.GetComponent<AudioSource>();
        audioSource.clip = clip;
        audioSource.Play();
        GameObject quanxiPeaPrefab = Resources.Load<GameObject>("子弹/全息豌豆");
        Vector3 position = gameObject.transform.position;
        position.x += -0.3f;
        position.y += 0.23411f;
        Instantiate(quanxiPeaPrefab, position, Quaternion.identity);
    }

    /// <summary>
    /// Output after 1.2 s, by ID: ID 1 gives one full sun. ID 19 gives one full sun plus a small
    /// one half the time, and ID 16 one small sun. ID 33 gives a small sun at zhuangTai 0 and a
    /// full one at zhuangTai 3.
    /// </summary>
    private IEnumerator StartSun()
    {
        yield return new WaitForSeconds(1.2f);
        if (ID == 1)
        {
            GameObject sun = Resources.Load<GameObject>("植物预设体/阳光");
            Vector3 position = gameObject.transform.position;
            Instantiate(sun, position, Quaternion.identity);
        }
        if (ID == 19)
        {
            GameObject sun = Resources.Load<GameObject>("植物预设体/阳光");
            Vector3 position = gameObject.transform.position;
            Instantiate(sun, position, Quaternion.identity);
            if (Random.Range(0, 2) == 0)
            {
                Instantiate(Resources.Load<GameObject>("植物预设体/小阳光"), position, Quaternion.identity);
            }
        }
        if (ID == 16)
        {
            GameObject smallSun = Resources.Load<GameObject>("植物预设体/小阳光");
            Vector3 position = gameObject.transform.position;
            Instantiate(smallSun, position, Quaternion.identity);
        }
        if (ID == 33)
        {
            if (zhuangTai == 0)
            {
                GameObject smallSun = Resources.Load<GameObject>("植物预设体/小阳光");
                Vector3 position = gameObject.transform.position;
                Instantiate(smallSun, position, Quaternion.identity);
            }
            if (zhuangTai == 3)
            {
                GameObject sun = Resources.Load<GameObject>("植物预设体/阳光");
                Vector3 position = gameObject.transform.position;
                Instantiate(sun, position, Quaternion.identity);
            }
        }
    }

    /// <summary>
    /// Releases five full suns at 0.78, 0.88, 0.98, 1.08 and 1.18 s, then plays anim_grow backwards
    /// from its end at speed -2. The vanish effect follows at 1.63 s and removal at 1.68 s, so with
    /// Poke's 0.9 s delay the plant lasts about 2.58 s. The sun prefab is loaded once and reused
    /// for all five.
    /// </summary>
    private IEnumerator StartPokeSun()
    {
        yield return new WaitForSeconds(0.78f);
        GameObject sun = Resources.Load<GameObject>("植物预设体/阳光");
        Vector3 position = gameObject.transform.position;
        Instantiate(sun, position, Quaternion.identity);
        yield return new WaitForSeconds(0.1f);
        Instantiate(sun, position, Quaternion.identity);
        yield return new WaitForSeconds(0.1f);
        Instantiate(sun, position, Quaternion.identity);
        yield return new WaitForSeconds(0.1f);
        Instantiate(sun, position, Quaternion.identity);
        yield return new WaitForSeconds(0.1f);
        Instantiate(sun, position, Quaternion.identity);
        yield return new WaitForSeconds(0.05f);
        Animator animator = transform.Find("body").gameObject.GetComponent<Animator>();
        animator.StartPlayback();
        animator.Play("anim_grow", 0, 1f);
        animator.speed = -2f;
        yield return new WaitForSeconds(0.4f);
        ParticleSystem effect = Instantiate(vanishEffect, transform.position, Quaternion.identity);
        effect.Play();
        Destroy(effect.gameObject, effect.main.duration);
        yield return new WaitForSeconds(0.05f);
        // The cell is freed only at the end, so it stays occupied while the plant is still
        // visible.
        GameObject[] gezis = GameObject.FindGameObjectsWithTag("gezi");
        foreach (GameObject geziGb in gezis)
        {
            gezi cell = geziGb.GetComponent<gezi>();
            if (cell.geziX == X && cell.geziY == Y)
            {
                cell.thisPlant = false;
            }
        }
        Destroy(gameObject);
    }

    /// <summary>
    /// Squash attack: after one of two clips chosen at random and a 1.5 s wait, the squash frees
    /// the cell and loses its BoxCollider and Circle child. It then jumps for 0.666 s to 3 units
    /// above a point 0.6 left of the target and waits 0.8 s, or 8.8 s for ID 36. Then it drops and
    /// hits 0.222 s later, 2.522 s after the start for ID 35, and is removed 0.8 s after the hit.
    /// </summary>
    private IEnumerator StartWogua(GameObject target)
    {
        AudioClip clip = Resources.Load<AudioClip>("音频/squash_hmm");
        if (Random.Range(0, 2) == 0)
        {
            clip = Resources.Load<AudioClip>("音频/squash_hmm2");
        }
        AudioSource audioSource = gameObject.GetComponent<AudioSource>();
        audioSource.clip = clip;
        audioSource.Play();
        yield return new WaitForSeconds(1.5f);
        GameObject[] gezis = GameObject.FindGameObjectsWithTag("gezi");
        foreach (GameObject geziGb in gezis)
        {
            gezi cell = geziGb.GetComponent<gezi>();
            if (cell.geziX == X && cell.geziY == Y)
            {
                cell.thisPlant = false;
            }
        }
        Destroy(GetComponent<BoxCollider>());
        Destroy(transform.Find("Circle").gameObject);
        Animator animator = transform.Find("body").gameObject.GetComponent<Animator>();
        animator.speed = 2.5f;
        animator.CrossFade("anim_jumpup", 0f);
        // The target is read only here. When it was destroyed during the 1.5 s wait, the squash
        // lands on its own cell.
        Vector3 position = target != null ? target.transform.position : transform.position + new Vector3(0.6f, 0f, 0f);
        position.y += 3f;
        position.x -= 0.6f;
        transform.DOLocalMove(position, 0.666f).SetEase(Ease.InCubic);
        if (ID == 36)
        {
            yield return new WaitForSeconds(8f);
        }
        yield return new WaitForSeconds(0.8f);
        animator.CrossFade("anim_jumpdown", 0f);
        // The drop moves to position.y - 2.5, which is 0.5 above the target's y, because
        // position.y was set 3 above it.
        transform.DOLocalMoveY(position.y - 2.5f, 0.233f).SetEase(Ease.InOutQuad);
        yield return new WaitForSeconds(0.222f);
        clip = Resources.Load<AudioClip>("音频/gargantuar_thump");
        audioSource.clip = clip;
        audioSource.Play();
        GameObject[] zombies = GameObject.FindGameObjectsWithTag("Zombie");
        for (int l = 0; l < zombies.Length; l++)
        {
            Zombie zb = zombies[l].GetComponent<Zombie>();
            // Hit zone: the same line, with x strictly between squash x - 0.5 and squash x + 1.3,
            // measured from the squash's position at this moment.
            if (zb.line == Y && zombies[l].transform.position.x < gameObject.transform.position.x + 1.3f && zombies[l].transform.position.x > gameObject.transform.position.x - 0.5f)
            {
                // Armoured zombies take two hits: first 90% of body HP plus all armour, then 90%
                // of body HP as read after that first call. An unarmoured zombie with 100 HP takes
                // only the second hit, 90.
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
