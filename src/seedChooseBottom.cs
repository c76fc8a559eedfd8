/*
 * Runs the start of a round from the seed-chooser button. A click while First.gameState is 0 moves
 * it to 1, slides the button and xuanka away and starts Kaiju. Kaiju pans the camera, plays the
 * ready sequence, sets shovel visibility, removes objects tagged daijiZombie and picks the music.
 * It then sets the playing state, shows the level title and places five lane mowers. Nine seconds
 * later it slides in jindutiao and the title. Hovering fades the button's glow child in and out.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using TMPro;
using System.IO;

public class seedChooseBottom : MonoBehaviour
{
    public GameObject xiaotuiche;
    public ParticleSystem vanishEffect;
    public GameObject anniu1;
    public GameObject anniu2;
    public GameObject ready1;
    public GameObject ready2;
    public GameObject ready3;
    public GameObject xuanka;
    public GameObject xuanka2;
    public AudioClip au;
    public AudioClip au1;
    public AudioClip au2;
    public AudioClip au3;
    public GameObject chanzi1;
    public GameObject chanzi2;
    public GameObject jindutiao;
    public GameObject textG;
    public TMP_Text text;
    public GameObject zimu;
    private void OnMouseDown()
    {
        // The round starts once: a click after the card choice has closed does nothing.
        if (First.gameState != 0)
        {
            return;
        }
        First.gameState = 1;
        transform.DOLocalMoveY(-8f,0.5f)
        .SetEase(Ease.InOutSine)
                .OnComplete(() => {
                    transform.DOKill();
                });
        xuanka.transform.DOLocalMoveY(-10f,0.5f)
        .SetEase(Ease.InOutSine)
                .OnComplete(() => {
                    transform.DOKill();
                });
            StartCoroutine(Kaiju());
    }
    /// <summary>
    /// Starts the same sequence directly, without the gameState check and without sliding the
    /// button and xuanka away.
    /// </summary>
    public void Like()
    {
            StartCoroutine(Kaiju());
    }
    IEnumerator Kaiju()
    {
        string savePath = Path.Combine(Application.persistentDataPath, "save.json");
        string json = File.ReadAllText(savePath);
        GameStart.GameData gameData = JsonUtility.FromJson<GameStart.GameData>(json);
        yield return new WaitForSeconds(0.3f);
        GameObject kami = GameObject.Find("Main Camera");
        // The pan targets depend on the pingban flag in the save: the camera goes to x 0.3209 and
        // xuanka2 to -0.3 when the flag is false, and to 1.99 and -1.47 when it is true.
        if(gameData.pingban == false)
        {
        kami.transform.DOLocalMoveX(0.3209f,2.7f)
        .SetEase(Ease.InOutSine)
                .OnComplete(() => {
                    transform.DOKill();
                });
        xuanka2.transform.DOLocalMoveX(-0.3f,2.7f)
        .SetEase(Ease.InOutSine)
                .OnComplete(() => {
                    transform.DOKill();
                });
        }
        if(gameData.pingban == true)
        {
        kami.transform.DOLocalMoveX(1.99f,2.7f)
        .SetEase(Ease.InOutSine)
                .OnComplete(() => {
                    transform.DOKill();
                });
        xuanka2.transform.DOLocalMoveX(-1.47f,2.7f)
        .SetEase(Ease.InOutSine)
                .OnComplete(() => {
                    transform.DOKill();
                });
        }
        // The 2.8 s wait covers the 2.7 s pan, so the sound and the three ready prompts follow
        // only after the camera has settled; each prompt is destroyed as the next appears, and
        // play begins about 4.9 s after Kaiju starts.
        yield return new WaitForSeconds(2.8f);
        this.GetComponent<AudioSource>().Play();
        yield return new WaitForSeconds(0.1f);
        GameObject re1 = Instantiate(ready1, new Vector3(1.549503f, -0.4991568f, 0), Quaternion.identity);
        Destroy(re1, 0.5f);
        yield return new WaitForSeconds(0.5f);
        GameObject re2 = Instantiate(ready2, new Vector3(1.249503f, -0.3891568f, 0), Quaternion.identity);
        Destroy(re2, 0.5f);
        yield return new WaitForSeconds(0.5f);
        GameObject re3 = Instantiate(ready3, new Vector3(1.159503f, -0.4991568f, 0), Quaternion.identity);
        Destroy(re3, 0.7f);
        yield return new WaitForSeconds(0.7f);
        SpriteRenderer chanziColor1 = chanzi1.GetComponent<SpriteRenderer>();
        SpriteRenderer chanziColor2 = chanzi2.GetComponent<SpriteRenderer>();
        // Keeps chanzi1's colour and only changes alpha, applied to both shovels: 0 hides them on
        // levels 4 and 9, and 1 shows them on every other level.
        Color chanzi = chanziColor1.color;
        chanzi.a = 1;
        if(First.guanqiaxuhao == 4 || First.guanqiaxuhao == 9)
        {
            chanzi.a = 0;
        }
        chanziColor1.color = chanzi;
        chanziColor2.color = chanzi;
        GameObject[] daijiZombies = GameObject.FindGameObjectsWithTag("daijiZombie");
        for (int i = 0; i < daijiZombies.Length; i++)
        {
            Destroy(daijiZombies[i]);
        }
        AudioSource audioSource = kami.GetComponent<AudioSource>();
        // Music is au by default and for BG 0, au1 for BG 1 and au2 for BG 2; levels 100, 101, 4,
        // 9 and 14 replace any of these with au3.
        audioSource.clip = au;
        if (First.BG == 0)
        {
            audioSource.clip = au;
        }
        if (First.BG == 1)
        {
            audioSource.clip = au1;
        }
        if (First.BG == 2)
        {
            audioSource.clip = au2;
        }
        if(First.guanqiaxuhao == 100 || First.guanqiaxuhao == 101 || First.guanqiaxuhao == 4 || First.guanqiaxuhao == 9 || First.guanqiaxuhao == 14)
        {
            audioSource.clip = au3;
        }
        audioSource.Play();
        First.gameState = (int)gameState.playing;
        // Reads save.json again to get wujinceng for the title of level 18.
        GameStart.GameData gameData2 = JsonUtility.FromJson<GameStart.GameData>(File.ReadAllText(Path.Combine(Application.persistentDataPath, "save.json")));
        textG.SetActive(true);
        anniu1.SetActive(true);
        anniu2.SetActive(true);
        // The checks run in order and a later match overwrites an earlier one: any index below 50
        // shows the index plus one, so 0 reads as 1; indexes 18, 4 and 9 then replace that text,
        // and 100 and 101 get their own.
        if(First.guanqiaxuhao < 50)
        {
        text.text = "抽卡冒险 第" + (First.guanqiaxuhao + 1).ToString() + "关";
        }
        if(First.guanqiaxuhao == 18)
        {
        text.text = "无尽轮回 第" + (gameData2.wujinceng + 1).ToString() + "关";
        }
        if(First.guanqiaxuhao == 4)
        {
        text.text = "锤僵尸";
        }
        if(First.guanqiaxuhao == 9)
        {
        zimu.SetActive(true);
        text.text = "单枪匹马";
        }
        if(First.guanqiaxuhao == 100)
        {
        text.text = "随机植物";
        }
        if(First.guanqiaxuhao == 101)
        {
        text.text = "锤子舞会";
        }
        // Places one mower per lane at x -5, from lane 0 at y 2.666 down to lane 4 at y -4.34; the
        // lane index goes into line so each mower reacts only to zombies of its own lane.
        for (int i = 0; i < 5; i++)
        {
            Vector3 pos = new Vector3(-5, 2.666f, 0);
            if(i == 1)
            {
                pos = new Vector3(-5, 0.83f, 0);
            }
            if(i == 2)
            {
                pos = new Vector3(-5, -0.89f, 0);
            }
            if(i == 3)
            {
                pos = new Vector3(-5, -2.46f, 0);
            }
            if(i == 4)
            {
                pos = new Vector3(-5, -4.34f, 0);
            }
            GameObject mowerGameObject = Instantiate(xiaotuiche, pos, Quaternion.identity);
            ParticleSystem vanish = Instantiate(vanishEffect, pos, Quaternion.identity);
            vanish.Play();
            // The effect object is destroyed 0.2 s before its main duration ends.
            Destroy(vanish.gameObject, vanish.main.duration - 0.2f);
            xiaotuiche m = mowerGameObject.GetComponent<xiaotuiche>();
            m.line = i;
        }
        yield return new WaitForSeconds(9f);
        if(First.guanqiaxuhao == 9)
        {
            zimu.SetActive(false);
        }
        jindutiao.transform.DOLocalMoveY(-4.98f,2)
        .SetEase(Ease.InOutSine);
        textG.transform.DOLocalMoveX(3.18f,1.6f)
        .SetEase(Ease.OutCubic);
    }
    private void OnMouseExit()
    {
        SpriteRenderer sprite = gameObject.transform.Find("SeedChooser_Button_Glow").gameObject.GetComponent<SpriteRenderer>();
        // Fades the glow's alpha to 0 over 0.05 s; the setter writes white with that alpha, so any
        // other tint on the glow is replaced.
        DOTween.To(() => sprite.color.a, x => sprite.color = new Color(1,1,1,x), 0, 0.05f);
    }

    private void OnMouseEnter()
    {
        SpriteRenderer sprite = gameObject.transform.Find("SeedChooser_Button_Glow").gameObject.GetComponent<SpriteRenderer>();
        DOTween.To(() => sprite.color.a, x => sprite.color = new Color(1,1,1,x), 1, 0.05f);
    }
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
