/*
 * Runs a plant card through two phases selected by the static First.gameState. While it is 0,
 * hovering shows the plant preview with namea and jieshao. Clicking moves the card from its home
 * slot, found by the name xuankage, into slot "选卡格 (n)" at the static counter First.nowGezi, and
 * leaves behind a dimmed copy with cardState 5. In later phases a click checks sun and cooldown,
 * spawns a "Plating" plant and sets the static isPlanting, which ShovelBank also reads. Update
 * draws the cooldown and sun overlay only on selected cards while playing.
 */
using UnityEngine;
using DG.Tweening;
using TMPro;

public class CardClick : MonoBehaviour
{
    /// <summary>
    /// Assigned in Start, so OnMouseEnter, OnMouseDown and Update rely on Start having run;
    /// supplies plantId, cost and the cooldown timers.
    /// </summary>
    private Cardproperties pro;
    private GameObject kami;
    /// <summary>
    /// The First component on "Main Camera"; the source of Sun and of plant prefabs by id.
    /// </summary>
    First main;
    /// <summary>
    /// Fetched on each pick-up; only xifenID is read from it.
    /// </summary>
    private Cardproperties cp;

    /// <summary>
    /// Clicks are ignored while this tween is active and playing. The deselect branch reassigns it
    /// for each shifted card, so it ends on this card's own move.
    /// </summary>
    private Tween _moveTween;// 动画Tween对象

    /// <summary>
    /// When true, Start adds 75 to the cost while First.BG is 0, before showing the cost, unless
    /// this object is a copy with cardState 5. For example, a cost of 25 is shown as 100.
    /// </summary>
    public bool isMogu;


    public GameObject plant;
    /// <summary>
    /// Shared by every card. Cleared by a second card click or a right click.
    /// </summary>
    public static bool isPlanting = false;
    /// <summary>
    /// Marks the card that started the current planting, so Update keeps that card's mask on;
    /// cancelling clears it on all cards.
    /// </summary>
    public bool thisClick = false;


    /// <summary>
    /// Values used: 0 in the home slot, 1 placed in a selection slot, 5 for the copy left behind.
    /// State 5 is ignored by clicks, hovers and the cooldown display.
    /// </summary>
    public int cardState;
    /// <summary>
    /// Parsed in Start from the parent's name, so the home slot must be named by an integer or
    /// int.Parse throws.
    /// </summary>
    public int xuankage;
    /// <summary>
    /// The number n of the "选卡格 (n)" slot this card occupies; deselecting keeps the numbers
    /// contiguous.
    /// </summary>
    public int xuankage2;   //选卡顺序

    /// <summary>
    /// Destroyed 0.2771 s after deselecting, which is after the 0.2 s return move has finished.
    /// </summary>
    public GameObject copyCard;

    public string namea;
    public string jieshao;

    private void OnMouseEnter()
    {
        if (First.gameState == 0)
        {
            if (cardState == 0 || cardState == 1)
            {
                GameObject plant2 = null;
                // At most one preview tagged "guanshang" is kept; hovering the same plant id again
                // leaves it alone.
                plant2 = GameObject.FindGameObjectWithTag("guanshang");
                if (plant2 != null)
                {
                    
                    if (plant2.GetComponent<Planting>().ID == GetComponent<Cardproperties>().plantId)
                    {
                        
                        return;  //防止重复生成
                    }
                    Destroy(plant2);  //毁灭之前生成的便于当前情况的
                }
                
                plant = main.IDTakePlant(pro.plantId);  //植物预制件
                GameObject cast = GameObject.Instantiate(plant);   //在格子中生成的对象
                cast.transform.SetParent(GameObject.Find("Almanac_PlantCard").transform);
                cast.tag = "guanshang";
                cast.transform.localPosition = new Vector3(-0.11f, 1.64f, 0);
                gezi.setAm(cast, cast.GetComponent<Planting>());  //根据攻击力设置帧序列

                // If either text object is missing, its text update is skipped.
                TextMeshProUGUI myText = GameObject.Find("aaaaa")?.GetComponent<TextMeshProUGUI>();
                if (myText != null)
                {
                    myText.text = namea;
                    myText.ForceMeshUpdate();
                }
                myText = GameObject.Find("bbbbb")?.GetComponent<TextMeshProUGUI>();
                if (myText != null)
                {
                    myText.text = jieshao;
                    myText.ForceMeshUpdate();
                }
            }
        }
        


    }

    private void OnMouseDown()
    {
        if(ShovelBank.chanziNaqi == true)
        {
            return;     //已经拿起铲子不能选择卡片
        }
        if(cardState == 5)
        {
            return;     //在植物已经安在格子上的情况下不能选卡
        }

        if(First.gameState == 1)
        {
            return;     //防止选卡时选庞卡
        }

        if (First.gameState == 0) 
        {
            ShovelBank.chanziNaqi = false;
            // Prevents reparenting the card again while its move is still running.
            if (_moveTween != null && _moveTween.IsActive() && _moveTween.IsPlaying())
            {
                return;
            }
            if (cardState == 0)   //从土卡槽选卡
            {
                // Caps selection at ten slots. With nowGezi at 10 the click does nothing.
                if (First.nowGezi >= 10) 
                {
                    return;
                }
                GetComponent<AudioSource>().Play();
                // Clones this whole card, CardClick included; setting state 5 on the copy makes it
                // inert.
                copyCard = GameObject.Instantiate(gameObject, transform.position, transform.rotation);
                copyCard.GetComponent<CardClick>().cardState = 5;   //生成的副本不可再选
                GameObject parentCard = GameObject.Find(xuankage.ToString());
                copyCard.transform.SetParent(parentCard.transform,true);
                copyCard.transform.localScale = transform.localScale;   //设置相对于卡槽大小
                Transform tuanshang = copyCard.transform.Find("CoolDown");  //拿到CoolDown
                Transform thisIS = tuanshang.GetChild(0);
                Transform thisIS2 = tuanshang.GetChild(1);
                SpriteRenderer spr = thisIS.GetComponent<SpriteRenderer>();
                SpriteRenderer spr2 = thisIS2.GetComponent<SpriteRenderer>();
                //设置透明度
                Color a = spr.color;
                a.a = 0.7f;
                spr.color = a;
                spr2.color = a;

                // Pushes every sprite of the copy 250 orders back, so the moving original draws
                // above it.
                SetLayerRecursively(copyCard.transform, -250);

                // Example: with two cards already chosen, this card takes "选卡格 (2)" and nowGezi
                // becomes 3.
                xuankage2 = First.nowGezi;   //对生成的卡片以及本卡片传入选择顺序
                cardState = 1;
                GameObject parentCard2 = GameObject.Find("选卡格 (" + First.nowGezi.ToString() + ")");
                gameObject.transform.SetParent(parentCard2.transform, true);
                
                // Reparenting kept the world position, so this tween slides the card to the new
                // slot's origin.
                _moveTween = gameObject.transform.DOLocalMove(Vector3.zero, 0.2f).SetEase(Ease.OutCirc);
                First.nowGezi++;
                



            }
            else if (cardState == 1)   //从选好的卡槽卡槽
            {
                GetComponent<AudioSource>().Play();
                // Closes the gap. With cards at 0, 1 and 2, removing 1 moves the card at 2 into
                // slot 1, and nowGezi goes from 3 to 2.
                GameObject[] cards = GameObject.FindGameObjectsWithTag("Card");
                foreach (var card in cards)
                {
                    CardClick cardClick = card.GetComponent<CardClick>();
                    if (cardClick.cardState == 1)
                    {
                        if (cardClick.xuankage2 > xuankage2)
                        {
                            
                            cardClick.xuankage2--;
                            GameObject parentCard3 = GameObject.Find("选卡格 (" + cardClick.xuankage2.ToString() + ")");
                            card.transform.SetParent(parentCard3.transform, true);
                            
                            _moveTween = card.transform.DOLocalMove(Vector3.zero, 0.13f).SetEase(Ease.OutCirc);

                        }
                    }
                }
                cardState = 0;
                GameObject parentCard4 = GameObject.Find(xuankage.ToString());
                gameObject.transform.SetParent(parentCard4.transform, true);
                
                _moveTween = gameObject.transform.DOLocalMove(Vector3.zero, 0.2f).SetEase(Ease.OutCirc).OnComplete(() =>
                {
                    transform.DOKill();
                });
  
                First.nowGezi--;

                Destroy(copyCard, 0.2771f);
            }
        }
        else
        {
            // While a plant is held, a click on any card cancels it and does not pick up a new
            // one.
            if (isPlanting == true)
            {
                
                GameObject[] cardList = GameObject.FindGameObjectsWithTag("Card");
                foreach (var card in cardList)
                {
                    CardClick plated = card.GetComponent<CardClick>();
                    plated.thisClick = false;
                }
                isPlanting = false;
                Destroy(GameObject.FindGameObjectWithTag("PlatingCard"));
                Destroy(GameObject.FindGameObjectWithTag("Plating"));
                return;
            }
            // The default pick-up sound; it is swapped for another clip when sun is short or the
            // cooldown is running.
            AudioClip audioClip = Resources.Load<AudioClip>("音频/关卡中拿起卡片");
            AudioSource thisAudioSource = gameObject.GetComponent<AudioSource>();
            
                if (main.Sun < pro.cost)
                {
                   
                    audioClip = Resources.Load<AudioClip>("音频/阳光不足");
                    thisAudioSource.clip = audioClip;
                    thisAudioSource.Play();
                    
                    return;
                }

                if (pro.nowcoolDown > 0)
                {
                    audioClip = Resources.Load<AudioClip>("音频/阳光不足");
                    thisAudioSource.clip = audioClip;
                    thisAudioSource.Play();
                    return;
                }

                thisAudioSource.clip = audioClip;
                thisAudioSource.Play();

                // Dims this card at once; Update leaves it dimmed while thisClick is set.
                Transform tuanshang = gameObject.transform.Find("CoolDown");  //拿到CoolDown
                Transform thisIS = tuanshang.GetChild(0);
                Transform thisIS2 = tuanshang.GetChild(1);
                SpriteRenderer spr = thisIS.GetComponent<SpriteRenderer>();
                SpriteRenderer spr2 = thisIS2.GetComponent<SpriteRenderer>();
                //设置透明度
                Color a = spr.color;
                a.a = 0.7f;
                spr.color = a;
                spr2.color = a;


                plant = main.IDTakePlant(pro.plantId);
                isPlanting = true;
                thisClick = true;
                GameObject cast = GameObject.Instantiate(plant);   //在格子中生成的对象
                
                // Raises the held plant above the board; the "Plating" tag lets both cancel paths
                // find and destroy it.
                cast.GetComponent<PlantMaterial>().SetSortingOrder(1001);
                cast.tag = "Plating";

                Planting planting = cast.GetComponent<Planting>();
                cp = GetComponent<Cardproperties>();
                planting.xifenID = cp.xifenID;

            // Hides only the first child named "Circle" by setting its alpha to 0.
            for (int i = 0; i < cast.transform.childCount; i++)
                {
                    Transform castChild = cast.transform.GetChild(i);
                    if (castChild.name == "Circle")
                    {
                        SpriteRenderer innerChildSR = castChild.GetComponent<SpriteRenderer>();
                        Color alpha = innerChildSR.color;
                        alpha.a = 0f;
                        innerChildSR.color = alpha;
                        break;
                    }
                }

                // Shifts only child subtrees by 200; the root's own renderer, if it has one, is
                // left alone.
                foreach (Transform child in cast.transform)
                {
                    SetLayerRecursively(child,200);
                }
                
            }

    }
    /// <summary>
    /// Adds the offset instead of assigning it, so relative order inside the tree is kept. For
    /// example, 5 with -250 becomes -245. Applying it twice doubles the shift.
    /// </summary>
    private void SetLayerRecursively(Transform child, int number)
    {
        //获取子GameObject的SpriteRenderer组件
        SpriteRenderer spriteRenderer = child.GetComponent<SpriteRenderer>();

        //如果找到了SpriteRenderer组件，修改其“Order in Layer”属性
        if (spriteRenderer != null)
        {
            spriteRenderer.sortingOrder = spriteRenderer.sortingOrder + number;
        }

        // 遍历该GameObject的所有子对象，并递归地调用SetLayerRecursively方法
        if (child.childCount > 0)
        {
            foreach (Transform subChild in child)
            {
                SetLayerRecursively(subChild,number);
            }
        }
    }

    // Start is called before the first frame update
    void Start()
    {
        if(isMogu == true)
        {
            if(cardState != 5)
            {
                if (First.BG == 0)  //不是夜晚
                {
                    GetComponent<Cardproperties>().cost += 75;
                }
                
            }
        }
        // Requires child 2 to carry a TMP_Text. It shows the cost after any increase made by
        // isMogu.
        TMP_Text text = gameObject.transform.GetChild(2).gameObject.GetComponent<TMP_Text>();
        string contem= GetComponent<Cardproperties>().cost.ToString();
        text.text = contem;
        text.ForceMeshUpdate();
        pro = gameObject.GetComponent<Cardproperties>();   //设置属性
        kami = GameObject.Find("Main Camera");
        main = kami.GetComponent<First>();
        xuankage = int.Parse(gameObject.transform.parent.name);
    }

    void Update()
    {
        // Every card runs this check. The first card to see the right click clears the static
        // flag, so the cleanup runs once.
        if (isPlanting && Input.GetMouseButtonDown(1))   //修复安卡时还能选卡的bug
        {
            GameObject[] cardList = GameObject.FindGameObjectsWithTag("Card");
            foreach (var card in cardList)
            {
                CardClick plated = card.GetComponent<CardClick>();
                plated.thisClick = false;
            }
            isPlanting = false;
            Destroy(GameObject.FindGameObjectWithTag("PlatingCard"));
            Destroy(GameObject.FindGameObjectWithTag("Plating"));
        }
        
        
        // Pins local z to -0.01 on every frame.
        transform.localPosition = new Vector3(transform.localPosition.x,
                                              transform.localPosition.y,
                                              -0.01f);



        if (First.gameState != (int)gameState.playing || cardState != 1) {
            return;
        }

        // Child 1 is the shrinking bar. With coolDown 7.5 and 3 seconds left, fill is 0.6, so the
        // bar sits at y≈0.42 with y scale 0.4. The return skips the sun checks below.
        if(pro.nowcoolDown > 0)  //计算冷却
        {
            Transform tuanshang = gameObject.transform.Find("CoolDown");
            Transform thisIS = tuanshang.GetChild(1);
            Transform thisIS2 = tuanshang.GetChild(0);
            pro.nowcoolDown -= Time.deltaTime;
            float fill = 1 - pro.nowcoolDown / pro.coolDown;
            Vector3 a = new Vector3(0, 0.70001f*fill, 0);
            thisIS.transform.localPosition = a;

            Vector3 a2 = new Vector3(1, 1 - fill, 1);
            thisIS.transform.localScale = a2;

            SpriteRenderer spr = thisIS.GetComponent<SpriteRenderer>();
            SpriteRenderer spr2 = thisIS2.GetComponent<SpriteRenderer>();
            //设置透明度
            Color an = spr.color;
            an.a = 0.7f;
            spr.color = an;
            spr2.color = an;
            return;
        }

        // When sun is short, only child 0 is dimmed.
        if (main.Sun < pro.cost)
        {
            Transform tuanshang = gameObject.transform.Find("CoolDown");
            Transform thisIS2 = tuanshang.GetChild(0);
            SpriteRenderer spr2 = thisIS2.GetComponent<SpriteRenderer>();
            //设置透明度
            Color an = spr2.color;
            an.a = 0.7f;
            spr2.color = an;
            return;
        }
        


        //解决进度刚结束就能继续被玩家种植的bug
        if (pro.nowcoolDown <= 1)
        {
            Transform tuanshang = gameObject.transform.Find("CoolDown");
            Transform thisIS = tuanshang.GetChild(1);
            Vector3 a = new Vector3(0, 0, 0);
            thisIS.transform.localPosition = a;

            Vector3 a2 = new Vector3(1, 1, 1);
            thisIS.transform.localScale = a2;
        }
    

        //冷却结束且阳光充足时去掉卡片的透明遮罩
        if (main.Sun >= pro.cost)
        {
            // Clears both overlays, except on the card whose plant is currently held.
            if (thisClick == false)
            {
                Transform tuanshang = gameObject.transform.Find("CoolDown");
                Transform thisIS = tuanshang.GetChild(0);
                Transform thisIS2 = tuanshang.GetChild(1);
                SpriteRenderer spr = thisIS.GetComponent<SpriteRenderer>();
                SpriteRenderer spr2 = thisIS2.GetComponent<SpriteRenderer>();
                //设置透明度
                Color an = spr.color;
                an.a = 0f;
                spr.color = an;
                spr2.color = an;
            }
        }

        



    }
}
