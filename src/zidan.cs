/*
 * Drives a projectile through one of several movement modes chosen by yundongState, and applies
 * hit effects chosen by ID. Start plans a DOTween arc toward the nearest target ahead in the lane
 * when the mode is 1. Update moves the object each frame in the other modes and handles timed
 * expiry, with liveTime as the shared clock. OnCollisionEnter filters contacts, then latches
 * isPeng, kills tweens, applies damage and ID-specific splash or status effects, and plays a sound
 * and particle effect. After a hit the object is parked far away and destroyed 3.3 s later, so its
 * AudioSource keeps playing the clip it just started.
 */
using UnityEngine;
using System;
using DG.Tweening;
using System.Linq;



public class zidan : MonoBehaviour
{
    /// <summary>
    /// Movement mode. 0 moves along world right, 1 is the Start arc, 2 is a spinning curve, 3 homes
    /// in, and 4 moves along its own right. The value is also passed to Zombie.TakeDamage and
    /// changes which lane and sound rules apply.
    /// </summary>
    public int yundongState;
    public float yundongD;
    /// <summary>
    /// Lane index, compared with Zombie.line. ID 16 copies it into each object it spawns, so their
    /// lane filters keep working.
    /// </summary>
    public int Line;
    /// <summary>
    /// In mode 1 Start overwrites this with the computed horizontal travel, so the inspector value
    /// only matters in other modes.
    /// </summary>
    public float moveDistance = 5f;
    public float jumpHeight = 3f;
    /// <summary>
    /// Total arc time. The rise and the fall each take half of it, and the horizontal move spans
    /// all of it.
    /// </summary>
    public float duration = 2f;
    /// <summary>
    /// Prefab spawned three times by an ID 16 hit. It must carry a zidan component, because its
    /// Line is set right after it is instantiated.
    /// </summary>
    public GameObject zhaohuan;
    /// <summary>
    /// Units per second for the translate-based modes. ID 1 increases it every frame.
    /// </summary>
    public float speed;
    /// <summary>
    /// Particle prefab instantiated at every hit, landing or expiry. Each instance is destroyed
    /// after its main.duration.
    /// </summary>
    public ParticleSystem vanishEffect;
    /// <summary>
    /// Hit latch. Once true, later contacts are ignored, Start skips arc planning, and the ID 17
    /// timed expiry no longer fires.
    /// </summary>
    public bool isPeng;
    /// <summary>
    /// Only read for IDs 7 and 8, where it enables expiry once liveTime reaches 1.68.
    /// </summary>
    public bool isXiaopen;
    public int damage;
    public int ID;
    public float xuanzhuanjiaodu;
    /// <summary>
    /// Seconds counter that starts at 1.001, not 0. Each threshold below therefore fires about one
    /// second earlier than its number suggests.
    /// </summary>
    public float liveTime;
    /// <summary>
    /// Set when the object is parked off-screen after a hit or landing.
    /// </summary>
    public bool isXiaohui;
    public bool isXiaohui2;
    /// <summary>
    /// Taken from the first child's world rotation (Transform.rotation), not its local rotation,
    /// and only for ID 11.
    /// </summary>
    private Quaternion _childInitialLocalRotation;
    void OnCollisionEnter(Collision collision)
    {
        // ID 3 only reacts to objects tagged LivePlant and always returns here, so none of the
        // Zombie logic below ever runs for it.
        if (ID == 3)
        {
            if (collision.gameObject.tag == "LivePlant")
            {
                Planting Plant = collision.gameObject.GetComponent<Planting>();
                // Both early returns leave isPeng unset, so a filtered contact does not use up the
                // projectile.
                if (isPeng == true)
                {
                    return;
                }
                if (Plant.diai == true)
                {
                    return;
                }
                isPeng = true;
                // Stops any running position tweens, which would otherwise keep moving the object
                // away from the parking spot set below.
                transform.DOKill();
                Plant.HP -= damage;


                // The integer Random.Range excludes its upper bound, so this yields 1, 2 or 3, and
                // each switch case picks one of three clips.
                int randomNumber = UnityEngine.Random.Range(1, 4);
                AudioClip audioClip = Resources.Load<AudioClip>("音频/splat1");
                switch (randomNumber)
                {
                    case 1:
                        audioClip = Resources.Load<AudioClip>("音频/splat1");
                        break;
                    case 2:
                        audioClip = Resources.Load<AudioClip>("音频/splat2");
                        break;
                    case 3:
                        audioClip = Resources.Load<AudioClip>("音频/splat3");
                        break;
                }
                AudioSource audioSource = gameObject.GetComponent<AudioSource>();
                audioSource.clip = audioClip;
                audioSource.Play();

                Vector3 spawnPosition = transform.position;
                // The plant-hit effect spawns 0.5 units left of the projectile, while the
                // Zombie-hit effect spawns 0.33 units right.
                spawnPosition.x = spawnPosition.x + -0.5f;
                ParticleSystem effectInstance = Instantiate(vanishEffect, spawnPosition, Quaternion.identity);
                effectInstance.Play();
                Destroy(effectInstance.gameObject, effectInstance.main.duration);
                // Moving the object away, rather than destroying it now, keeps its AudioSource
                // alive for the clip that just started. The delayed Destroy removes it afterwards.
                gameObject.transform.position = new Vector3(99999f, 99999f, 0);
                isXiaohui = true;
                Destroy(gameObject, 3.3f);
            }
            return;
        }
        if (collision.gameObject.tag == "Zombie")
        {
            Zombie ZombieScript = collision.gameObject.GetComponent<Zombie>();
            // Contacts with a zhuangtai of 1 are ignored, except for Zombie Ids 7 and 8.
            if (ZombieScript.zhuangtai == 1 && ZombieScript.Id != 7 && ZombieScript.Id != 8)
            {
                return;
            }
            // In mode 0, ID 1 may hit any lane, while every other ID must match Line. Mode 1 and
            // ID 17 are lane-checked by the next block whatever their mode.
            if (yundongState == 0 && ID != 1 && ZombieScript.line != Line)
            {
                return;
            }
            if (yundongState == 1 || ID == 17)
            {
                if (ZombieScript.line != Line)
                {
                    return;
                }
            }
            if (isPeng == true)
            {
                return;
            }
            // The latch is set only after all filters pass, so a contact in the wrong lane leaves
            // the projectile free to hit a later target.
            isPeng = true;
            transform.DOKill();
            // Forcing mode 1 before TakeDamage makes the damage call and the twoDefHp sound checks
            // below treat ID 17 as an arc hit.
            if (ID == 17)
            {
                yundongState = 1;
            }
            ZombieScript.TakeDamage(damage, yundongState);
            if (ID == 16)
            {
                // Spawns three objects 9.2 units above the hit point, at x offsets of -1.1, +2.9
                // and +0.9. A hit at x = 2 gives spawns at x 0.9, 4.9 and 2.9.
                for (int i = 0; i < 3; i++)
                {
                    Vector3 position1 = gameObject.transform.position;
                    if (i == 0)
                    {
                        position1.x += -1.1f;
                    }
                    if (i == 1)
                    {
                        position1.x += 2.9f;
                    }
                    if (i == 2)
                    {
                        position1.x += 0.9f;
                    }
                    position1.y += 9.2f;
                    GameObject zhaohuanwu = Instantiate(zhaohuan, position1, Quaternion.identity);
                    zhaohuanwu.GetComponent<zidan>().Line = Line;
                    // -90 is the default. Only i = 0 (-80) and i = 1 (-100) override it, so the
                    // third spawn keeps -90.
                    zhaohuanwu.transform.rotation = Quaternion.Euler(0f, 0f, -90f);
                    if (i == 0)
                    {
                        zhaohuanwu.transform.rotation = Quaternion.Euler(0f, 0f, -80f);
                    }
                    if (i == 1)
                    {
                        zhaohuanwu.transform.rotation = Quaternion.Euler(0f, 0f, -100f);
                    }
                }
            }
            if (ID == 8 || ID == 9)
            {
                // The freeze is only set when the current iceTime is at most 10, so a longer
                // freeze is never shortened. It also needs twoDefHp gone or an arc hit.
                if (ZombieScript.iceTime <= 10f)
                {
                    if (ZombieScript.twoDefHp <= 0 || yundongState == 1)
                    {
                        ZombieScript.iceTime = 10f;
                    }
                }
            }
            if (ID == 10)
            {
                // The same never-shorten rule as the freeze, but with no armour condition.
                if (ZombieScript.DuTime <= 10f)
                {
                    ZombieScript.DuTime = 10f;
                }
            }
            // Splash hits every Zombie in the hit lane whose x lies strictly within 1.2 of the
            // projectile, at 15 damage in mode 0. This includes the directly hit target, which
            // takes damage plus 15.
            if (ID == 11 || ID == 12)
            {
                int targetZombieLine = collision.gameObject.GetComponent<Zombie>().line;
                GameObject[] zombies = GameObject.FindGameObjectsWithTag("Zombie");
                for (int i = 0; i < zombies.Length; i++)
                {
                    Zombie zombie = zombies[i].GetComponent<Zombie>();
                    if (zombie.line == targetZombieLine && zombies[i].transform.position.x < gameObject.transform.position.x + 1.2f && zombies[i].transform.position.x > gameObject.transform.position.x - 1.2f)
                    {
                        zombie.TakeDamage(15, 0);
                        if (ID == 11)
                        {
                            // ID 11 clears the freeze and restores white tint and animation speed.
                            // While isPeng is true, the speed becomes 2.7, then 1.9 for Ids 4 and
                            // 5 (Id 5 is set to 2.7 first, then overwritten), then 7 for Ids 7 and
                            // 8 once twoDefHp is 0 or below.
                            zombie.iceTime = 0f;
                            Color normalColor;
                            normalColor.r = 1.0f;
                            normalColor.g = 1.0f;
                            normalColor.b = 1.0f;
                            normalColor.a = 1.0f;
                            zombies[i].GetComponent<PlantMaterial>().SetColor(normalColor);
                            // fangju1 is only recoloured while oneDefHp is positive.
                            if (zombie.oneDefHp > 0)
                            {
                                zombie.fangju1.GetComponent<PlantMaterial>().SetColor(normalColor);
                            }
                            Animator animator = zombies[i].GetComponent<Animator>();
                            animator.speed = zombie.walkSpeed;
                            if (zombie.isPeng == true)
                            {
                                if (zombie.Id != 4)
                                {
                                    animator.speed = 2.7f;
                                }
                                if (zombie.Id == 4 || zombie.Id == 5)
                                {
                                    animator.speed = 1.9f;
                                }
                                if (zombie.Id == 7 || zombie.Id == 8)
                                {
                                    if (zombie.twoDefHp <= 0)
                                    {
                                        animator.speed = 7f;
                                    }
                                }
                            }
                        }
                        if (ID == 12)
                        {
                            // Freeze on splash is gated by the splashed zombie's own twoDefHp.
                            if (zombie.iceTime <= 10f && zombie.twoDefHp <= 0)
                            {
                                zombie.iceTime = 10f;
                            }
                        }
                    }
                }
            }
            if (ID == 15)
            {
                // The window is asymmetric, from 1.8 units behind to 2 units ahead. Each Zombie
                // caught takes 120 damage and is pushed 0.444 units right over 0.1 s.
                int targetZombieLine = collision.gameObject.GetComponent<Zombie>().line;
                GameObject[] zombies = GameObject.FindGameObjectsWithTag("Zombie");
                for (int i = 0; i < zombies.Length; i++)
                {
                    Zombie zombie = zombies[i].GetComponent<Zombie>();
                    if (zombie.line == targetZombieLine && zombies[i].transform.position.x < gameObject.transform.position.x + 2f && zombies[i].transform.position.x > gameObject.transform.position.x - 1.8f)
                    {
                        zombie.TakeDamage(120, 0);
                        GameObject hitZombie = zombies[i];
                        hitZombie.transform.DOMoveX(hitZombie.transform.position.x + 0.444f, 0.1f).OnComplete(() =>
                        {
                            // DOKill on that transform also ends any other tween running on that
                            // Zombie at the moment the push completes.
                            hitZombie.transform.DOKill();
                        });
                    }
                }
            }

            if (ID == 6)
            {
                // Covers the hit lane and the lanes directly on each side, within x -0.9 to +1.69
                // of the projectile, at 80 damage. The directly hit target is included, so it
                // takes damage plus 80.
                int targetZombieLine = collision.gameObject.GetComponent<Zombie>().line;
                GameObject[] zombies = GameObject.FindGameObjectsWithTag("Zombie");
                for (int i = 0; i < zombies.Length; i++)
                {
                    Zombie zombie = zombies[i].GetComponent<Zombie>();
                    if (zombie.line == targetZombieLine || zombie.line == targetZombieLine - 1 || zombie.line == targetZombieLine + 1)
                    {
                        if (zombies[i].transform.position.x < gameObject.transform.position.x + 1.69f && zombies[i].transform.position.x > gameObject.transform.position.x - 0.9f)
                        {
                            zombie.TakeDamage(80, 0);
                        }
                    }
                }
                // Both effect prefabs are loaded and instantiated on every ID 6 hit, and each
                // instance is removed after 2 s.
                GameObject polizi12Prefab = Resources.Load<GameObject>("效果/polizi12");
                GameObject polizi22Prefab = Resources.Load<GameObject>("效果/polizi22");
                GameObject polizi1 = Instantiate(polizi12Prefab, transform.position, Quaternion.identity);
                GameObject polizi2 = Instantiate(polizi22Prefab, transform.position, Quaternion.identity);
                Destroy(polizi1, 2f);
                Destroy(polizi2, 2f);
            }

            if (ID == 2)
            {
                // The value is 0 to 3. Values 1, 2 and 3 (a 3 in 4 chance) call xuanyun. A value
                // of 0 knocks the target 1 unit right over 0.1 s, but only if its x is at most
                // 6.92.
                int a = UnityEngine.Random.Range(0, 4);
                if (a >= 1)
                {
                    ZombieScript.xuanyun();
                }
                if (a == 0)
                {
                    if (collision.gameObject.transform.position.x <= 6.92f)
                    {
                        collision.gameObject.GetComponent<Zombie>().ExitEat();
                        collision.transform.DOMoveX(collision.transform.position.x + 1f, 0.1f).OnComplete(() =>
                        {
                            collision.transform.DOKill();
                        });
                    }
                }
            }

            // The clip is chosen by overwriting: first a random splat, then armour sounds, then
            // the ID 11/12 override. The last assignment wins.
            int randomNumber = UnityEngine.Random.Range(1, 4);
            AudioClip audioClip = Resources.Load<AudioClip>("音频/splat1");
            switch (randomNumber)
            {
                case 1:
                    audioClip = Resources.Load<AudioClip>("音频/splat1");
                    break;
                case 2:
                    audioClip = Resources.Load<AudioClip>("音频/splat2");
                    break;
                case 3:
                    audioClip = Resources.Load<AudioClip>("音频/splat3");
                    break;
            }
            // The defence HP is read after TakeDamage, so a hit that breaks the armour plays a
            // splat instead of an armour sound.
            if (ZombieScript.maxOneDefHp > 0 && ZombieScript.oneDefHp > 0)
            {
                if (ZombieScript.Id == 1 || ZombieScript.Id == 9 || ZombieScript.Id == 10)
                {
                    randomNumber = UnityEngine.Random.Range(1, 3);
                    switch (randomNumber)
                    {
                        case 1:
                            audioClip = Resources.Load<AudioClip>("音频/plastichit");
                            break;
                        case 2:
                            audioClip = Resources.Load<AudioClip>("音频/plastichit2");
                            break;
                    }
                }
                if (ZombieScript.Id == 2 || ZombieScript.Id == 6)
                {
                    randomNumber = UnityEngine.Random.Range(1, 3);
                    switch (randomNumber)
                    {
                        case 1:
                            audioClip = Resources.Load<AudioClip>("音频/shieldhit");
                            break;
                        case 2:
                            audioClip = Resources.Load<AudioClip>("音频/shieldhit2");
                            break;
                    }
                }
            }
            if (ZombieScript.maxTwoDefHp > 0 && ZombieScript.twoDefHp > 0)
            {
                if (ZombieScript.Id == 11)
                {
                    if (yundongState != 1)
                    {
                        randomNumber = UnityEngine.Random.Range(1, 3);
                        switch (randomNumber)
                        {
                            case 1:
                                audioClip = Resources.Load<AudioClip>("音频/shieldhit");
                                break;
                            case 2:
                                audioClip = Resources.Load<AudioClip>("音频/shieldhit2");
                                break;
                        }
                    }
                }
                if (ZombieScript.Id == 12)
                {
                    if (yundongState != 1)
                    {
                        randomNumber = UnityEngine.Random.Range(1, 3);
                        switch (randomNumber)
                        {
                            case 1:
                                audioClip = Resources.Load<AudioClip>("音频/shieldhit");
                                break;
                            case 2:
                                audioClip = Resources.Load<AudioClip>("音频/shieldhit2");
                                break;
                        }
                    }
                    // An arc hit on Id 12 with twoDefHp remaining plays a plastic sound when
                    // oneDefHp is positive. Otherwise it keeps the splat.
                    if (yundongState == 1 && ZombieScript.oneDefHp > 0)
                    {
                        randomNumber = UnityEngine.Random.Range(1, 3);
                        switch (randomNumber)
                        {
                            case 1:
                                audioClip = Resources.Load<AudioClip>("音频/plastichit");
                                break;
                            case 2:
                                audioClip = Resources.Load<AudioClip>("音频/plastichit2");
                                break;
                        }
                    }
                }
            }

            AudioSource audioSource = gameObject.GetComponent<AudioSource>();
            if (ID == 11 || ID == 12)
            {
                // IDs 11 and 12 always play this clip, whatever armour sound was chosen above.
                audioClip = Resources.Load<AudioClip>("音频/firepea");
            }
            audioSource.clip = audioClip;
            audioSource.Play();

            Vector3 spawnPosition1 = transform.position;
            spawnPosition1.x = spawnPosition1.x + 0.33f;
            ParticleSystem effectInstance = Instantiate(vanishEffect, spawnPosition1, Quaternion.identity);
            effectInstance.Play();
            Destroy(effectInstance.gameObject, effectInstance.main.duration);
            gameObject.transform.position = new Vector3(99999f, 99999f, 0);
            isXiaohui = true;
            Destroy(gameObject, 3.3f);
        }
    }

    void Start()
    {
        // Every projectile starts its clock at 1.001. For example, ID 17 expires once liveTime
        // reaches 1.773, about 0.77 s after Start.
        liveTime = 1.001f;
        if (ID == 11)
        {
            // Captured before Update ever rotates the object.
            _childInitialLocalRotation = transform.GetChild(0).rotation;
        }
        if (yundongState == 1)
        {
            if (isPeng == true)
            {
                return;
            }
            // Finds the nearest Zombie ahead in the same lane, with x greater than the
            // projectile's and below the 11.5 cap. If none is found, the target stays at 11.5 with
            // speds 1 and pengs false.
            GameObject[] zombies = GameObject.FindGameObjectsWithTag("Zombie");
            float zuijin = 11.5f;
            float speds = 1f;
            bool pengs = false;
            for (int i = 0; i < zombies.Length; i++)
            {
                Zombie zombie = zombies[i].GetComponent<Zombie>();
                if (zombie.line == Line && zombies[i].transform.position.x < zuijin && zombies[i].transform.position.x > transform.position.x)
                {
                    zuijin = zombies[i].transform.position.x;
                    speds = zombie.walkSpeed;
                    pengs = zombie.isPeng;
                }
            }
            // ID 10 prefers the nearest target with no DuTime left. If there is none, it falls
            // back to the first result, and speds and pengs then keep their first-pass values.
            if (ID == 10)
            {
                float temp = zuijin;
                zombies = GameObject.FindGameObjectsWithTag("Zombie");
                zuijin = 11.5f;
                for (int i = 0; i < zombies.Length; i++)
                {
                    Zombie zombie = zombies[i].GetComponent<Zombie>();
                    if (zombie.line == Line && zombie.DuTime <= 0f && zombies[i].transform.position.x < zuijin && zombies[i].transform.position.x > transform.position.x)
                    {
                        zuijin = zombies[i].transform.position.x;
                        speds = zombie.walkSpeed;
                        pengs = zombie.isPeng;
                    }
                }
                if (zuijin == 11.5f)
                {
                    zuijin = temp;
                }
            }
            if (pengs == true)
            {
                // When pengs is true the flight covers the exact distance, minus 0.75 when the
                // target is closer than 5 units.
                float tempz = zuijin - transform.position.x;
                moveDistance = zuijin - transform.position.x;
                if (tempz < 5f)
                {
                    moveDistance = zuijin - transform.position.x - 0.75f;
                }
            }
            if (pengs == false)
            {
                // Otherwise a lead correction is added. A target 6 units ahead with speds 1 gives
                // 6 + (0.8 - 0 - 1.15) = 5.65. One 3 units ahead gives 3 + (0.4 - 1.5) = 1.9, and
                // each extra unit of speds subtracts another 0.25.
                float tempz = zuijin - transform.position.x;
                if (tempz < 3.3f)
                {
                    moveDistance = zuijin - transform.position.x + (tempz / 7.5f - 0.25f * (speds - 1f) - 1.5f);
                }
                if (tempz >= 3.3f)
                {
                    moveDistance = zuijin - transform.position.x + (tempz / 7.5f - 0.25f * (speds - 1f) - 1.15f);
                }
            }
            // Apex height is a quadratic in distance. For moveDistance 5.65: 6.5 - 2.907 + 0.260 ≈
            // 3.85 units above the start.
            jumpHeight = 0.00816f * (moveDistance * moveDistance) - 0.5146f * moveDistance + 6.5f;
            Vector3 startPos = transform.position;
            // The landing point is 0.6 units beyond moveDistance and 1.7 units below the launch
            // height.
            Vector3 endPos = new Vector3(startPos.x + moveDistance + 0.6f, startPos.y - 1.7f, startPos.z);
            Sequence sequence = DOTween.Sequence();
            // Scheduled up front, so a projectile that lands without hitting is still removed 9.3
            // s after Start.
            Destroy(gameObject, 9.3f);
            sequence.Join(
                transform.DOMoveX(endPos.x, duration).SetEase(Ease.Linear)
            );
            // Only the horizontal move and the rise belong to the sequence. The fall is started
            // from the rise's OnComplete, yet the DOKill on a hit still stops it because it
            // targets the same transform.
            sequence.Join(
                transform.DOMoveY(startPos.y + jumpHeight, duration / 2f)
                .SetEase(Ease.OutQuad)
                .OnComplete(() =>
                {
                    transform.DOMoveY(endPos.y, duration / 2f)
                        .SetEase(Ease.InQuad)
                        .OnComplete(() =>
                        {
                            // On landing, the effect plays and the object is parked. It is not
                            // destroyed here, which leaves that to the 9.3 s Destroy.
                            Vector3 spawnPosition = transform.position;
                            ParticleSystem effectInstance = Instantiate(vanishEffect, spawnPosition, Quaternion.identity);
                            effectInstance.Play();
                            Destroy(effectInstance.gameObject, effectInstance.main.duration);
                            gameObject.transform.position = new Vector3(999f, 999f, 0);
                            isXiaohui = true;
                        });
                })
            );
        }
    }

    void Update()
    {
        if (ID == 17)
        {
            // Checked before liveTime is incremented. Destroy is deferred to the end of the frame,
            // so the rest of Update still runs this frame.
            if (liveTime >= 1.773f)
            {
                if (isPeng == true)
                {
                    return;
                }
                Vector3 spawnPosition = transform.position;
                ParticleSystem effectInstance = Instantiate(vanishEffect, spawnPosition, Quaternion.identity);
                effectInstance.Play();
                Destroy(effectInstance.gameObject, effectInstance.main.duration);
                Destroy(gameObject);
            }
        }
        liveTime += Time.deltaTime;
        if (yundongState == 0)
        {
            // World-space movement, so the spin applied below for IDs 2 and 10 does not bend the
            // path.
            transform.Translate(Vector3.right * speed * Time.deltaTime, Space.World);
            if (ID == 7 || ID == 8)
            {
                if (isXiaopen && liveTime >= 1.68f)
                {
                    Vector3 spawnPosition = transform.position;
                    ParticleSystem effectInstance = Instantiate(vanishEffect, spawnPosition, Quaternion.identity);
                    effectInstance.Play();
                    Destroy(effectInstance.gameObject, effectInstance.main.duration);
                    Destroy(gameObject);
                }
            }
        }
        if (yundongState == 4)
        {
            transform.Translate(Vector3.right * speed * Time.deltaTime, Space.Self);
        }
        if (yundongState == 2)
        {
            // Expires about 14 s after Start, because liveTime began at 1.001.
            if (liveTime > 15f)
            {
                Vector3 spawnPosition = transform.position;
                ParticleSystem effectInstance = Instantiate(vanishEffect, spawnPosition, Quaternion.identity);
                effectInstance.Play();
                Destroy(effectInstance.gameObject, effectInstance.main.duration);
                Destroy(gameObject);
            }

            // Moving along its own right while turning -120°/s traces a circle with radius speed
            // divided by 2.094 rad/s. For example, speed 2 gives a radius of about 0.95.
            transform.Translate(Vector3.right * speed * Time.deltaTime, Space.Self);
            float rotationAmount = -120f * Time.deltaTime;

            transform.Rotate(0, 0, rotationAmount, Space.World);
        }


        if (yundongState == 3)
        {
            // Targets the Zombie with the smallest x in any lane, aiming 0.5 above its position.
            // The 99 sentinel means nothing was found.
            GameObject[] zombies = GameObject.FindGameObjectsWithTag("Zombie");
            float closestX = 99f;
            float targetY = 99f;
            for (int i = 0; i < zombies.Length; i++)
            {
                if (zombies[i].transform.position.x < closestX)
                {
                    closestX = zombies[i].transform.position.x;
                    targetY = zombies[i].transform.position.y + 0.5f;
                }
            }

            if (closestX == 99f)
            {
                // With no target it drifts along its own right at a fixed 2 units/s, ignoring
                // speed.
                transform.Translate(Vector3.right * 2f * Time.deltaTime, Space.Self);
                return;
            }

            // Converting to Vector2 drops z, so the aim only considers x and y.
            Vector2 direction = (new Vector3(closestX, targetY, transform.position.z) - transform.position).normalized;

            float baseTurnRate = 145f;
            float rotationSpeedLinear = 1.3f;
            float angle = Mathf.Atan2(direction.y, direction.x) * Mathf.Rad2Deg;
            Quaternion targetAngle = Quaternion.Euler(0f, 0f, angle);

            // Turns at most 1.3 × 145 = 188.5 degrees per second toward the target, so it curves
            // instead of snapping.
            transform.localRotation = Quaternion.RotateTowards(transform.localRotation, targetAngle, rotationSpeedLinear * baseTurnRate * Time.deltaTime);

            transform.Translate(Vector3.right * speed * Time.deltaTime, Space.Self);
        }

        if (ID == 11)
        {
            transform.Rotate(Vector3.forward * (-720) * Time.deltaTime, Space.Self);
            transform.rotation = _childInitialLocalRotation;
        }
        if (ID == 2 || ID == 10)
        {
            // Spins 720°/s, two full turns per second, about its own z axis.
            transform.Rotate(Vector3.forward * (-720) * Time.deltaTime, Space.Self);
        }
        if (ID == 1)
        {
            // Both changes are applied per frame, not scaled by deltaTime. Speed grows 0.05 and y
            // drops 0.0006 per frame, so the result depends on frame rate.
            speed += 0.05f;
            transform.position = new Vector3(transform.position.x, transform.position.y - 0.0006f, transform.position.z);
            // Past x -8.56 the speed resets to 1 and x is clamped to -8.55, just inside that
            // bound, so the check does not fire again on the next frame.
            if (transform.position.x < -8.56f)
            {
                speed = 1f;
                transform.position = new Vector3(-8.55f, transform.position.y, transform.position.z);
            }
        }
    }

}
