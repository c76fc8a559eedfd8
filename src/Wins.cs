using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using DG.Tweening;
using TMPro;
using UnityEngine.UI;
using System.IO;

public class Wins : MonoBehaviour
{
    private bool isClick = false;
    public GameObject baimu;
    public float liveTime;

    /// <summary>
    /// Clicks are ignored for the first 1.75 s after the reward appears, and only the first click
    /// counts.
    /// </summary>
    private void OnMouseDown() {
        if(liveTime < 1.75f)
        {
            return;
        }
        if (isClick == false){
            isClick = true;
           // Restores normal time so the coroutine waits and tweens run.
           Time.timeScale = 1f;
            StartCoroutine(shengli());
        }
    }
    IEnumerator shengli()
    {
        string savePath = Path.Combine(Application.persistentDataPath, "save.json");
        string json = File.ReadAllText(savePath);
        GameStart.GameData gameData = JsonUtility.FromJson<GameStart.GameData>(json);
        // Starts from the full card count, then subtracts each of cards 20, 25, 33, 41 and 17 not
        // yet owned, since these are not in the random pool.
        int zhiWuKaShu = GameObject.Find("Main Camera").GetComponent<First>().plantId.Length;
        bool hh = false;
        bool hh20 = false;
        bool hh33 = false;
        bool hh41 = false;
        bool hh17 = false;
        for (int i = 0; i < gameData.scores.Length; i++)
        {
           if(gameData.scores[i] == 20)
           {
             hh = true;
           }
           if(gameData.scores[i] == 25)
           {
             hh20 = true;
           }
           if(gameData.scores[i] == 33)
           {
             hh33 = true;
           }
           if(gameData.scores[i] == 41)
           {
             hh41 = true;
           }
           if(gameData.scores[i] == 17)
           {
             hh17 = true;
           }
        }
        if(hh == false)
        {
          zhiWuKaShu--;
        }
        if(hh20 == false)
        {
          zhiWuKaShu--;
        }
        if(hh33 == false)
        {
          zhiWuKaShu--;
        }
        if(hh41 == false)
        {
          zhiWuKaShu--;
        }
        if(hh17 == false)
        {
          zhiWuKaShu--;
        }
        // No draw when every drawable card is owned, when replaying an already cleared level, or
        // for special levels above 99; the player just returns to level select.
        if(gameData.scores.Length >= zhiWuKaShu || First.guanqiaxuhao < gameData.Maoxian || First.guanqiaxuhao > 99)
        {
            // A new level cleared with nothing left to draw still grants its bonus cards, unlocks
            // the next level or raises the endless floor, and saves.
            if(First.guanqiaxuhao >= gameData.Maoxian && First.guanqiaxuhao <= 99)
            {
                int[] jiangli = new int[0];
                if(First.guanqiaxuhao == 9)
                {
                    jiangli = new int[] {20, 33};
                }
                if(First.guanqiaxuhao == 14)
                {
                    jiangli = new int[] {41};
                }
                foreach (int ka in jiangli)
                {
                    if(System.Array.IndexOf(gameData.scores, ka) < 0)
                    {
                        int[] scores = gameData.scores;
                        System.Array.Resize(ref scores, scores.Length + 1);
                        scores[scores.Length - 1] = ka;
                        gameData.scores = scores;
                    }
                }
                if(First.guanqiaxuhao < 18)
                {
                    gameData.Maoxian = First.guanqiaxuhao + 1;
                }
                if(First.guanqiaxuhao == 18)
                {
                    gameData.wujinceng = gameData.wujinceng + 1;
                }
                File.WriteAllText(savePath, JsonUtility.ToJson(gameData));
            }
            GetComponent<Animator>().Play("dianji");
            yield return new WaitForSeconds(2f);
            baimu.transform.DOMoveY(-13f, 7.5f).SetEase(Ease.OutQuart);
            yield return new WaitForSeconds(3f);
            SceneManager.LoadScene("Xuanguan");
        }
        else
        {
            bool ii = true;
            int number = Chouka();
            // Redraws until the card is not owned; this ends only because the check above shows an
            // unowned drawable card remains.
            while(ii)
            {
              number = Chouka();
              Debug.Log(gameData.scores.Length);
              ii = false;
              for (int i = 0; i < gameData.scores.Length; i++)
              {
                if(gameData.scores[i] == number)     
                {            
                  ii = true;
                }
              }
            }
            // Rarity is the index of the group holding the card; 1 is the default and keeps the
            // panel colour unchanged.
            int xiyoudu = 1;
            for (int i = 0; i < 6; i++)
            {
              int[] zhaizhu = getXiyouGroup(i);
              for (int j = 0; j < zhaizhu.Length; j++)
              {
                if(number == zhaizhu[j])
                {
                   xiyoudu = i;
                }
              }
            }
            GetComponent<Animator>().Play("dianji");
            yield return new WaitForSeconds(1f);
            baimu.transform.DOMoveY(-14f, 5f).SetEase(Ease.OutQuart);
            yield return new WaitForSeconds(1f);
            First.cardID = number;
            First.xiyoudu = xiyoudu;
            // Tints the reward panel by rarity: grey for 0, then blue, pink, gold and dark red for
            // 2 to 5.
            if(xiyoudu != 1)
            {
              Color qq = new Color();
              qq.a = 1;
              if(xiyoudu == 0)
              {
                qq.r = 0.5f;
                qq.g = 0.5f;
                qq.b = 0.5f;
              }
              if(xiyoudu == 2)
              {
                qq.r = 0.1352199f;
                qq.g = 0.8741f;
                qq.b = 1f;
              }
              if(xiyoudu == 3)
              {
                qq.r = 1f;
                qq.g = 0.3301886f;
                qq.b = 0.6654127f;
              }
              if(xiyoudu == 4)
              {
                qq.r = 1f;
                qq.g = 0.87f;
                qq.b = 0f;
              }
              if(xiyoudu == 5)
              {
                qq.r = 0.4f;
                qq.g = 0f;
                qq.b = 0f;
              }
              SpriteRenderer sp = baimu.GetComponent<SpriteRenderer>();
              DOTween.To(() => sp.color, x => sp.color = x, qq, 0.8f)
              .SetEase(Ease.OutCubic);  // 可选，设置插值模式
            }
            yield return new WaitForSeconds(1f);
            string savePath2 = Path.Combine(Application.persistentDataPath, "save.json");
            GameStart.GameData gameData2 = new GameStart.GameData();
            // Appends the new card to the owned list, which is written back below.
            int[] zhongZhongJie = gameData.scores;
            System.Array.Resize(ref zhongZhongJie, zhongZhongJie.Length + 1);
            zhongZhongJie[zhongZhongJie.Length - 1] = number;
            gameData2.scores = zhongZhongJie;
            // Drawing card 15 or 18 also grants card 17 when it is not owned.
            if(number == 15 || number == 18)
            {
                bool zhongGood = false;
                int[] zhongGood2 = gameData2.scores;
                for (int i = 0; i < zhongGood2.Length; i++)
                {
                    if(zhongGood2[i] == 17)
                    {
                       zhongGood = true;
                    }
                }
                if(zhongGood == false)
                {
                    System.Array.Resize(ref zhongGood2, zhongGood2.Length + 1);
                    zhongGood2[zhongGood2.Length - 1] = 17;
                }
                gameData2.scores = zhongGood2;
            }
            // Level 9 also grants cards 20 and 33, each only when missing.
            if(First.guanqiaxuhao == 9)
            {
                bool z20 = false;
                int[] zz20 = gameData2.scores;
                for (int i = 0; i < zz20.Length; i++)
                {
                    if(zz20[i] == 20)
                    {
                       z20 = true;
                    }
                }
                if(z20 == false)
                {
                    System.Array.Resize(ref zz20, zz20.Length + 1);
                    zz20[zz20.Length - 1] = 20;
                }
                gameData2.scores = zz20;
            }
            if(First.guanqiaxuhao == 9)
            {
                bool z20 = false;
                int[] zz20 = gameData2.scores;
                for (int i = 0; i < zz20.Length; i++)
                {
                    if(zz20[i] == 33)
                    {
                       z20 = true;
                    }
                }
                if(z20 == false)
                {
                    System.Array.Resize(ref zz20, zz20.Length + 1);
                    zz20[zz20.Length - 1] = 33;
                }
                gameData2.scores = zz20;
            }
            // Level 14 also grants card 41 when missing.
            if(First.guanqiaxuhao == 14)
            {
                Debug.Log("进");
                bool z20 = false;
                int[] zz20 = gameData2.scores;
                for (int i = 0; i < zz20.Length; i++)
                {
                    if(zz20[i] == 41)
                    {
                       z20 = true;
                       Debug.Log("有");
                    }
                }
                if(z20 == false)
                {
                    Debug.Log("无");
                    System.Array.Resize(ref zz20, zz20.Length + 1);
                    zz20[zz20.Length - 1] = 41;
                }
                gameData2.scores = zz20;
            }
            // Unlocks the next level only for levels below 18; level 18 instead raises the endless
            // floor count.
            if(First.guanqiaxuhao < 18)
            {
                gameData.Maoxian = First.guanqiaxuhao + 1;
            }
            if(First.guanqiaxuhao == 18)
            {
                gameData.wujinceng = gameData.wujinceng + 1;
            }
            gameData.scores = gameData2.scores;
            string json2 = JsonUtility.ToJson(gameData);
            File.WriteAllText(savePath2, json2);
            SceneManager.LoadScene("Xuanguan 5");
        }
    }
    /// <summary>
    /// Card ids per rarity tier; tier 0 and any unknown tier return the first group.
    /// </summary>
    int[] getXiyouGroup(int state)
    {
      int[] group = {6, 8, 30, 36};
      if(state == 1)
      {
        int[] group1 = {2, 3, 9, 16, 22, 26, 27, 34, 35};
        return group1;
      }
      if(state == 2)
      {
        int[] group2 = {4, 7, 10, 11, 12, 15, 19, 21, 23, 24, 28, 31, 37};
        return group2;
      }
      if(state == 3)
      {
        int[] group3 = {13, 18, 29, 39};
        return group3;
      }
      if(state == 4)
      {
        int[] group4 = {14, 38, 40};
        return group4;
      }
      if(state == 5)
      {
        int[] group5 = {32};
        return group5;
      }
      
      return group;
    }
    int Chouka()
    {
      GameObject kkk = GameObject.Find("Main Camera");
      First mainKKK = kkk.GetComponent<First>();
      // Roll of 1..10000: tiers 0..5 get 15%, 40%, 25%, 15%, 4.5% and 0.5%.
      int djjjkk = UnityEngine.Random.Range(1, 10001);
      if(1 <= djjjkk && djjjkk <= 1500)
      {
        int[] group = getXiyouGroup(0);
        return group[UnityEngine.Random.Range(0, group.Length)];
      }
      if(1500 < djjjkk && djjjkk <= 5500)
      {
        int[] group = getXiyouGroup(1);
        return group[UnityEngine.Random.Range(0, group.Length)];
      }
      if(5500 < djjjkk && djjjkk <= 8000)
      {
        int[] group = getXiyouGroup(2);
        return group[UnityEngine.Random.Range(0, group.Length)];
      }
      if(8000 < djjjkk && djjjkk <= 9500)
      {
        int[] group = getXiyouGroup(3);
        return group[UnityEngine.Random.Range(0, group.Length)];
      }
      if(9500 < djjjkk && djjjkk <= 9950)
      {
        int[] group = getXiyouGroup(4);
        return group[UnityEngine.Random.Range(0, group.Length)];
      }
      if(9950 < djjjkk && djjjkk <= 10000)
      {
        int[] group = getXiyouGroup(5);
        return group[UnityEngine.Random.Range(0, group.Length)];
      }

      // Never reached, since every roll falls into one of the ranges above.
      return djjjkk;
    }
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        liveTime+=Time.deltaTime;
    }
}
