/*
 * Handles one grid cell: it finds the plants whose Planting X/Y match its own coordinates, shows a
 * translucent preview when the mouse enters while a card is held, and on click either digs up
 * plants with the shovel or checks and plants the held plant. A click that passes the checks
 * charges sun, starts the card's cooldown, then calls the static plantPlant, which places the
 * prefab and sets its grid position, animation and draw order. State is shared through statics on
 * CardClick, ShovelBank and First and through tagged objects: "Plating" for the held plant,
 * "PlatingCard" for the preview and "LivePlant" for placed plants.
 */
using DG.Tweening;
using UnityEngine;

public class gezi : MonoBehaviour
{
    /// <summary>
    /// Prefab last fetched for the hover preview in OnMouseEnter.
    /// </summary>
    public GameObject plant;
    /// <summary>
    /// Whether the cell holds any plant; plantPlant and the shovel set it, but Update overwrites it
    /// each frame from the plants actually found here.
    /// </summary>
    public bool thisPlant;
    /// <summary>
    /// Terrain kind compared with the held plant's plantState; a value of 2 only accepts a
    /// mismatched plant when a pot-type plant (ID 16, 17 or 41) is already here.
    /// </summary>
    public int PlantState;
    /// <summary>
    /// Grid coordinates matched against Planting.X and Planting.Y; plantPlant copies them onto each
    /// new plant.
    /// </summary>
    public int geziX;
    public int geziY;
    public int Line;
    //从校正后格子，找出在此格子上生存的植物
    public static GameObject[] GetGeziPlant(int geziX, int geziY)
    {
        //从现有植物数组中获取植物
        GameObject[] gezis = GameObject.FindGameObjectsWithTag("LivePlant");
        // Matches fill a fixed array of five from index 0, and the remaining slots stay null, so
        // callers skip null entries.
        GameObject[] outGeziPlant = new GameObject[5];
        int n = 0;
        for (int i = 0; i < gezis.Length; i++)
        {

            Planting ge;
            ge = gezis[i].GetComponent<Planting>();
            //如果位置一致
            if (ge.X == geziX && ge.Y == geziY)
            {
                //将数据组装进结果返回的数组
                outGeziPlant[n] = gezis[i];
                n += 1;
            }
        }
        return outGeziPlant;
    }


    private void OnMouseDown()//点击到格子后进行的动作
    {
        // On level 9 while playing, every live plant except ID 10 is removed and an ID 38 plant is
        // placed here without a pot, with shoot time 1, live time 0.98 and 999999 HP. The shovel
        // and card branches below can still act on the same click.
        if (First.guanqiaxuhao == 9 && First.gameState == (int)gameState.playing)
        {
            GameObject[] plants = GameObject.FindGameObjectsWithTag("LivePlant");
            for (int j = 0; j < plants.Length; j++)
            {
                if (plants[j].GetComponent<Planting>().ID != 10)
                {
                    Destroy(plants[j]);
                }
            }
            GameObject newPlant = plantPlant(geziX, geziY, 38, false);
            newPlant.GetComponent<Planting>().shootTime = 1;
            newPlant.GetComponent<Planting>().liveTime = 0.98f;
            newPlant.GetComponent<Planting>().HP = 999999;
            newPlant.GetComponent<Planting>().maxHP = 999999;
        }

        //铲子拿起的时候
        if (ShovelBank.chanziNaqi == true)
        {
            //铲子下次点格子的时候
            ShovelBank.chanziNaqi = false;

            //找出现在这个格子上的所有植物
            GameObject[] geziPlant = GetGeziPlant(geziX, geziY);
            // Each plant on the cell is destroyed and the dig sound restarts once per plant.
            for (int i = 0; i < geziPlant.Length; i++)
            {
                if (geziPlant[i] != null)
                {
                    AudioClip audioc = Resources.Load<AudioClip>("音频/Plant2");
                    AudioSource source = this.gameObject.GetComponent<AudioSource>();
                    source.clip = audioc;
                    source.Play();
                    Destroy(geziPlant[i]);
                    thisPlant = false;
                }
            }
        }
        //如果拿着其他卡片
        if (CardClick.isPlanting == true)
        {
            //获得拿着的植物脚本
            Planting PlatePlanting = GameObject.FindGameObjectWithTag("Plating").GetComponent<Planting>();
            //找出现在这个格子是不是有花盆植物
            bool haveThisMuPot = false;

            //获得需要个是几的花盆植物脚本，1号花盆，n_1号植物花盆
            int flowerPotId = 0;
            //格子上有没有别的植物
            bool otherPlanting = false;
            //获得这个格子上的全部植物
            GameObject[] geziPlant = GetGeziPlant(geziX, geziY);
            // Splits the cell's plants into pot-type (IDs 16, 17, 41) and ordinary ones; ID 17
            // also sets flowerPotId to 1, which the terrain checks below read.
            for (int i = 0; i < geziPlant.Length; i++)
            {
                if (geziPlant[i] != null)
                {
                    Planting thisGeziPlanting = geziPlant[i].GetComponent<Planting>();
                    //真正检查是不是有花盆类植物
                    if (thisGeziPlanting.ID == 16 || thisGeziPlanting.ID == 17 || thisGeziPlanting.ID == 41)
                    {
                        haveThisMuPot = true;
                        if (thisGeziPlanting.ID == 17)
                        {
                            flowerPotId = 1;
                        }
                    }
                    //检查是不是有普通植物
                    if (thisGeziPlanting.ID != 16 && thisGeziPlanting.ID != 17 && thisGeziPlanting.ID != 41)
                    {
                        otherPlanting = true;
                    }
                }
            }

            // Occupancy rules in order: an ordinary plant without a pot only takes a held pot (ID
            // 16 or 41); an ordinary plant on a pot leaves no room; a pot alone refuses another
            // pot-type plant; an ID 17 pot alone refuses a held plant with plantState 0.
            // OnMouseEnter repeats these checks, so both must change together or the preview will
            // disagree with the click.
            if (thisPlant == true)
            {
                //格子有东西，但是这个格子没有花盆，且手中植物不是花盆
                if (otherPlanting == true && haveThisMuPot == false && PlatePlanting.ID != 16 && PlatePlanting.ID != 41)
                {
                    return;
                }
                //格子有东西，且有别的植物
                if (otherPlanting == true)
                {
                    //格子上有花盆
                    if (haveThisMuPot == true)
                    {
                        return;
                    }
                }
                if (otherPlanting == false)//如果格子上没有东西
                {
                    //有花盆
                    if (haveThisMuPot == true)
                    {
                        if (PlatePlanting.ID == 16 || PlatePlanting.ID == 17 || PlatePlanting.ID == 41)
                        {
                            return;
                        }
                    }
                }
                if (otherPlanting == false)
                {
                    //格子上有花盆，且花盆ID为1
                    if (haveThisMuPot == true && PlatePlanting.plantState == 0 && flowerPotId == 1)
                    {
                        return;
                    }
                }
            }



            //格子上的植物状态和本来植物状态要求不同，比如，对于睡莲，是水上的陆地，或者水（0）上的（1）陆地
            if (PlatePlanting.plantState != this.PlantState)
            {
                //睡莲
                if (this.PlantState == 2)
                {
                    if (haveThisMuPot == false)
                    {//格子不是水且水面上没有别的植物（花盆）
                        return;
                    }
                }
                if (PlatePlanting.plantState != 1 && flowerPotId == 1)
                {
                    return;
                }
                if (PlatePlanting.plantState == 1 && flowerPotId == 0)
                {
                    return;
                }
            }
            //手中植物是花盆，格子有植物，花盆植物上移
            if (otherPlanting == true && haveThisMuPot == false)
            {
                if (PlatePlanting.ID == 16 || PlatePlanting.ID == 41)//花盆植物
                {
                    //更改位置
                    for (int i = 0; i < geziPlant.Length; i++)
                    {
                        if (geziPlant[i] != null)
                        {

                            geziPlant[i].transform.position = new Vector3(geziPlant[i].transform.position.x, geziPlant[i].transform.position.y + 0.2f, geziPlant[i].transform.position.z);
                            geziPlant[i].GetComponent<Planting>().plantHavePot = true;
                        }
                    }
                }
            }
            // From here the plant will be placed, so the preview and held plant are removed and
            // hold mode ends before sun is charged.
            Destroy(GameObject.FindGameObjectWithTag("PlatingCard"));//删除阴影
            Destroy(GameObject.FindGameObjectWithTag("Plating"));//删除种子植物
            CardClick.isPlanting = false;//不拿着植物模式
            First first = GameObject.Find("Main Camera").GetComponent<First>();//获取阳光信息


            //种植后冷却消除
            GameObject[] cards = GameObject.FindGameObjectsWithTag("Card");
            // Every card loses its selected flag; a card matching the held plant's ID and xifenID
            // with cardState 1 pays its cost and starts cooling down, once per matching card.
            for (int j = 0; j < cards.Length; j++)
            {
                Cardproperties cardps = cards[j].GetComponent<Cardproperties>();
                CardClick clickc = cards[j].GetComponent<CardClick>();
                clickc.thisClick = false;
                if (cardps.plantId == PlatePlanting.ID && clickc.cardState == 1 && cardps.xifenID == PlatePlanting.xifenID)
                {
                    first.Sun -= cardps.cost;
                    //现在要开始冷却
                    Transform coldTran = cards[j].transform.Find("CoolDown");
                    Transform coldSprite = coldTran.GetChild(0);
                    Transform coldMask = coldTran.GetChild(1);
                    //本冷却暗度
                    SpriteRenderer coldSrite = coldSprite.GetComponent<SpriteRenderer>();
                    SpriteRenderer coldMaskRender = coldMask.GetComponent<SpriteRenderer>();

                    // Both cooldown sprites take the first sprite's color with alpha 0.7,
                    // replacing the mask's own tint.
                    Color dim = coldSrite.color;
                    dim.a = 0.7f;
                    coldSrite.color = dim;
                    coldMaskRender.color = dim;
                    cardps.nowcoolDown = cardps.coolDown;
                }
            }
            // haveThisMuPot decides the extra 0.2 lift; a pot placed among existing plants gets
            // false, since no pot was here before.
            plantPlant(geziX, geziY, PlatePlanting.ID, haveThisMuPot);
        }
    }
    //种植
    public static GameObject plantPlant(int x, int y, int ID, bool havePot)
    {
        // If several cells match, the last one wins; if none does, geziGb stays null and the
        // GetComponent call below throws, so callers must pass an existing cell's coordinates.
        GameObject[] gezis = GameObject.FindGameObjectsWithTag("gezi");
        GameObject geziGb = null;
        for (int i = 0; i < gezis.Length; i++)
        {
            gezi candidate = gezis[i].GetComponent<gezi>();
            if (candidate.geziX == x && candidate.geziY == y)
            {
                geziGb = gezis[i];
            }
        }
        gezi cell = geziGb.GetComponent<gezi>();
        cell.thisPlant = true;
        First first = GameObject.Find("Main Camera").GetComponent<First>();
        AudioClip audioc = Resources.Load<AudioClip>("音频/Plant");
        AudioSource source = geziGb.GetComponent<AudioSource>();
        source.clip = audioc;
        source.Play();
        GameObject prefab = first.IDTakePlant(ID);
        // Example with the cell at (0, 0): the plant lands at (-0.133, 0.233), or y 0.433 on a
        // pot, and the ground effect at (-0.103, -0.46033), removed after 3 seconds.
        Vector3 position = geziGb.transform.position;
        position.y += 0.233f;
        if (havePot == true)
        {
            position.y += 0.2f;
            // Flag is set on the prefab fetched by IDTakePlant before instantiating, so the copy
            // inherits it; the prefab's flag is cleared again right after.
            prefab.GetComponent<Planting>().plantHavePot = true;
        }
        position.x -= 0.133f;
        GameObject newPlant = Object.Instantiate(prefab, position, Quaternion.identity);
        prefab.GetComponent<Planting>().plantHavePot = false;
        GameObject groundEffect = Resources.Load<GameObject>("植物预设体/effectTu");
        position.y -= 0.69333f;
        position.x += 0.03f;
        Object.Destroy(Object.Instantiate(groundEffect, position, Quaternion.identity), 3);
        Planting planting = newPlant.GetComponent<Planting>();
        planting.X = cell.geziX;
        planting.Y = cell.geziY;
        foreach (Transform child in newPlant.transform)//动画不让其他装饰遮挡
        {
            cell.SetLayerRecursively(child);
        }
        setAm(newPlant, planting);
        if (planting.ID == 16 || planting.ID == 17 || planting.ID == 41)
        {
            Debug.Log("花盆");
            // Pots take geziX as their order, so they draw below plants. Others use Y*200 + X + 10,
            // e.g. cell (3, 2) gives 413, so lower rows draw in front.
            newPlant.GetComponent<PlantMaterial>().SetSortingOrder(cell.geziX);
        }
        else
        {
            newPlant.GetComponent<PlantMaterial>().SetSortingOrder((cell.geziY * 100) * 2 + cell.geziX + 10);
        }
        return newPlant;
    }
    /// <summary>
    /// Starts each plant's idle or arming animation by ID group at a random speed from 0.95 to
    /// 1.06, so plants of one kind do not move in step. IDs outside every group keep the prefab's
    /// animation state. The Animator sits on the root, on a "body" child or under "tou", depending
    /// on the group.
    /// </summary>
    public static void setAm(GameObject gm3, Planting pl)
    {
        float ran1 = Random.Range(0.95f, 1.06f);
        if (pl.ID == 40)
        {
            //小鱼

            Animator dong = gm3.GetComponent<Animator>();
            dong.Play("daiji");
            dong.speed = ran1;


        }


        if (pl.ID == 0 || pl.ID == 1 || pl.ID == 6 || pl.ID == 7 || pl.ID == 19 || pl.ID == 26 || pl.ID == 27 || pl.ID == 28 || pl.ID == 37 || pl.ID == 38)
        {
            //豌豆类
            Animator dong = gm3.GetComponent<Animator>();
            dong.Play("gen");
            // Pea-type plants run two animators, the root and the first child of "tou", at the
            // same random speed.
            Animator dong1 = gm3.transform.Find("tou").GetChild(0).GetComponent<Animator>();
            dong1.Play("daiji");
            dong.speed = ran1;
            dong1.speed = ran1;


        }
        if (pl.ID == 39)
        {
            //小蘑菇
            Animator dong = gm3.GetComponent<Animator>();
            dong.Play("gen");
            Animator dong1 = gm3.transform.Find("tou").GetComponent<Animator>();
            dong1.Play("anim_explode");
            dong.speed = ran1;
            // The head animator always runs at 0.25, ignoring the random speed.
            dong1.speed = 0.25f;
        }
        if (pl.ID == 2 || pl.ID == 5 || pl.ID == 12 || pl.ID == 30)
        {
            //土豆类
            Animator dong = gm3.transform.Find("body").GetComponent<Animator>();
            dong.Play("daiji");
            dong.speed = ran1;

        }
        // Pot IDs 16, 17 and 41 fall in this group too; ID 36 replaces the random speed with 2.5.
        if (pl.ID == 3 || pl.ID == 8 || pl.ID == 9 || pl.ID == 11 || pl.ID == 13 || pl.ID == 14 || pl.ID == 15 || pl.ID == 16 || pl.ID == 17 || pl.ID == 18 || pl.ID == 20 || pl.ID == 21 || pl.ID == 22 || pl.ID == 24 || pl.ID == 25 || pl.ID == 29 || pl.ID == 31 || pl.ID == 32 || pl.ID == 33 || pl.ID == 34 || pl.ID == 35 || pl.ID == 36 || pl.ID == 41)
        {
            //草类
            //樱桃
            Animator dong2 = gm3.transform.Find("body").GetComponent<Animator>();
            dong2.Play("anim_idle");
            dong2.speed = ran1;
            if (pl.ID == 36)
            {
                dong2.speed = 2.5f;
            }
        }
        if (pl.ID == 10 || pl.ID == 23)
        {
            //炸弹类
            //辣椒
            Animator dong2 = gm3.transform.Find("body").GetComponent<Animator>();
            // IDs 10 and 23 start their explode animation, sound and a scale shake at once;
            // DOShakeScale runs 100 seconds with strength 0.08 and vibrato 5.
            dong2.Play("anim_explode");
            dong2.speed = ran1;
            gm3.GetComponent<AudioSource>().Play();
            gm3.transform.DOShakeScale(100, 0.08f, 5);
        }
        if (pl.ID == 4)
        {
            //窝瓜
            Animator dong2 = gm3.GetComponent<Animator>();
            dong2.Play("gen");
            dong2.speed = ran1;
        }
    }
    //触碰物体时
    private void OnMouseOver()
    {
        //拿着铲子时的使植物闪烁
        if (ShovelBank.chanziNaqi == true)
        {
            //当前格子的植物
            GameObject[] geziPlant = GameObject.FindGameObjectsWithTag("LivePlant");
            // Scans live plants directly instead of through GetGeziPlant, calling StartFlash2 on
            // each plant here every frame the pointer stays over the cell with the shovel held.
            for (int i = 0; i < geziPlant.Length; i++)
            {
                Planting ge;

                ge = geziPlant[i].GetComponent<Planting>();
                //如果位置一致
                if (ge.X == geziX && ge.Y == geziY)
                {
                    //植物闪烁
                    geziPlant[i].GetComponent<PlantMaterial>().StartFlash2();
                }
            }
        }
    }


    //鼠标移动到格子上
    private void OnMouseEnter()
    {
        //移动到格子上且手上有东西
        if (CardClick.isPlanting == true)
        {
            // Uses the same checks as OnMouseDown, so the preview appears only where a click would
            // plant.
            Planting PlatePlanting = GameObject.FindGameObjectWithTag("Plating").GetComponent<Planting>();
            //找出现在这个格子是不是有花盆植物
            bool haveThisMuPot = false;

            //判断当前手上的植物是不是需要放花盆上
            int flowerPotId = 0;
            //格子上有没有别的植物
            bool otherPlanting = false;
            GameObject[] geziPlant = GetGeziPlant(geziX, geziY);
            for (int i = 0; i < geziPlant.Length; i++)
            {
                if (geziPlant[i] != null)
                {
                    Planting thisGeziPlanting = geziPlant[i].GetComponent<Planting>();
                    //检查是不是有花盆类植物
                    if (thisGeziPlanting.ID == 16 || thisGeziPlanting.ID == 17 || thisGeziPlanting.ID == 41)
                    {
                        haveThisMuPot = true;
                        if (thisGeziPlanting.ID == 17)
                        {
                            flowerPotId = 1;
                        }
                    }
                    //检查是不是有普通植物
                    if (thisGeziPlanting.ID != 16 && thisGeziPlanting.ID != 17 && thisGeziPlanting.ID != 41)
                    {
                        otherPlanting = true;
                    }
                }
            }


            if (thisPlant == true)
            {
                //格子有东西，不允许种，除非格子有花盆，且种花盆类植物
                if (otherPlanting == true && haveThisMuPot == false && PlatePlanting.ID != 16 && PlatePlanting.ID != 41)
                {
                    return;
                }
                //格子有东西，且有别的植物
                if (otherPlanting == true)
                {
                    //格子上有花盆，也不允许种
                    if (haveThisMuPot == true)
                    {
                        return;
                    }
                }
                if (otherPlanting == false)//如果格子上没有东西
                {
                    //有花盆，且选元植物是花盆,
                    if (haveThisMuPot == true)
                    {
                        if (PlatePlanting.ID == 16 || PlatePlanting.ID == 17 || PlatePlanting.ID == 41)
                        {
                            return;
                        }
                    }
                }
                if (otherPlanting == false)
                {
                    //格子上有花盆，且花盆ID为1
                    if (haveThisMuPot == true && PlatePlanting.plantState == 0 && flowerPotId == 1)
                    {
                        return;
                    }
                }
            }



            //格子上的植物状态和本来植物状态要求不同，比如，对于睡莲，是水上的陆地，或者水（0）上的（1）陆地
            if (PlatePlanting.plantState != this.PlantState)
            {
                //睡莲
                if (this.PlantState == 2)
                {
                    if (haveThisMuPot == false)
                    {//格子不是水且水面上没有别的植物（花盆）
                        return;
                    }
                }
                if (PlatePlanting.plantState != 1 && flowerPotId == 1)
                {
                    return;
                }
                if (PlatePlanting.plantState == 1 && flowerPotId == 0)
                {
                    return;
                }
            }

            //放置预览
            First first = GameObject.Find("Main Camera").GetComponent<First>();
            // Same offset as plantPlant without the pot lift; the PlatingCard tag lets OnMouseExit
            // and a successful click find and destroy it.
            plant = first.IDTakePlant(PlatePlanting.ID);
            Vector3 pos = this.gameObject.transform.position;
            pos.y += 0.233f;
            pos.x -= 0.133f;
            GameObject copy = Instantiate(plant, pos, Quaternion.identity);
            copy.tag = "PlatingCard";
            copy.GetComponent<PlantMaterial>().SetAlpha(0.55f);
            copy.GetComponent<PlantMaterial>().SetSortingOrder(1000);
            foreach (Transform child in copy.transform)//删除阴影
            {
                SetAlphaRecursively(child, 0.5f);
            }
            foreach (Transform child in copy.transform)//动画不让其他装饰遮挡
            {
                SetLayerRecursively(child);
            }
        }
    }
    /// <summary>
    /// Destroys each descendant named Circle that has a SpriteRenderer. Destroy takes effect at the
    /// end of the frame, so the loop over the same children goes on and the removed object's
    /// children are still visited.
    /// </summary>
    void SetAlphaRecursively(Transform child, float alpha)
    {
        // 判断是否是要调整的目标子物体 Circle
        if (child.GetComponent<SpriteRenderer>() != null && child.name == "Circle")
        {
            // 删除影子
            Debug.Log("影子被删除");
            Destroy(child.gameObject);
        }

        // 递归处理子物体
        if (child.childCount > 0)
        {
            foreach (Transform grandChild in child)
            {
                SetAlphaRecursively(grandChild, 0.5f);
            }
        }
    }
    /// <summary>
    /// Subtracts 30 from the sorting order of every SpriteRenderer in the subtree; each call lowers
    /// it again, so it runs once per new object.
    /// </summary>
    void SetLayerRecursively(Transform child)
    {
        SpriteRenderer spriteRenderer = child.GetComponent<SpriteRenderer>();
        if (spriteRenderer != null)
        {
            spriteRenderer.sortingOrder += -30;
        }
        // 递归调整子物体的层级
        if (child.childCount > 0)
        {
            foreach (Transform grandChild in child)
            {
                SetLayerRecursively(grandChild);
            }
        }
    }

    private void OnMouseExit()//鼠标离开格子
    {
        Destroy(GameObject.FindGameObjectWithTag("PlatingCard"));
    }

    void Start()
    {
        // Each cell clears the static hold flag when it starts, so the scene begins with no card
        // in hand.
        CardClick.isPlanting = false;
    }

    // Update is called once per frame
    void Update()
    {
        // Rebuilding thisPlant here overrides the values set by plantPlant and the shovel.
        bool hasPlant = false;
        GameObject[] geziPlant = GetGeziPlant(geziX, geziY);
        for (int i = 0; i < geziPlant.Length; i++)
        {
            if (geziPlant[i] != null)
            {
                hasPlant = true;
            }
        }
        thisPlant = hasPlant;
    }
}
