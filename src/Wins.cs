/*
 * Ends a won level when this object is clicked, and either records progress or draws a new card. A
 * click counts only once, and only after the object has lived 1.75 seconds. shengli then loads
 * save.json and checks the owned card list and First.guanqiaxuhao to see whether a draw is due. If
 * no draw is due, it saves unlock progress and returns to Xuanguan. Otherwise it draws an unowned
 * card through Chouka, finds its tier with getXiyouGroup and tints baimu. It then saves the card
 * with any bonus cards, passes it on through First.cardID and First.xiyoudu, and loads Xuanguan 5.
 */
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
    /// <summary>
    /// Latches the first accepted click, so later clicks don't start a second reward sequence.
    /// </summary>
    private bool isClick = false;
    public GameObject baimu;
    public float liveTime;

    private void OnMouseDown() {
        // liveTime grows in Update, so clicks in the first 1.75 seconds after the object appears
        // are ignored.
        if(liveTime < 1.75f)
        {
            return;
        }
        if (isClick == false){
            isClick = true;
           // Time scale goes back to 1 so the scaled WaitForSeconds delays and the tweens below
           // can run even if the game was paused.
           Time.timeScale = 1f;
            StartCoroutine(shengli());
        }
    }
    IEnumerator shengli()
    {
        string savePath = Path.Combine(Application.persistentDataPath, "save.json");
        string json = File.ReadAllText(savePath);
        GameStart.GameData gameData = JsonUtility.FromJson<GameStart.GameData>(json);
        // Starts from the length of First's plantId list and removes one for each of the ids 20,
        // 25, 33, 41 and 17 that the save lacks; e.g. a list of 40 with only 17 and 20 owned gives
        // 37.
        int zhiWuKaShu = GameObject.Find("Main Camera").GetComponent<First>().plantId.Length;
        bool has20 = false;
        bool has25 = false;
        bool has33 = false;
        bool has41 = false;
        bool has17 = false;
        for (int i = 0; i < gameData.scores.Length; i++)
        {
           if(gameData.scores[i] == 20)
           {
             has20 = true;
           }
           if(gameData.scores[i] == 25)
           {
             has25 = true;
           }
           if(gameData.scores[i] == 33)
           {
             has33 = true;
           }
           if(gameData.scores[i] == 41)
           {
             has41 = true;
           }
           if(gameData.scores[i] == 17)
           {
             has17 = true;
           }
        }
        if(has20 == false)
        {
          zhiWuKaShu--;
        }
        if(has25 == false)
        {
          zhiWuKaShu--;
        }
        if(has33 == false)
        {
          zhiWuKaShu--;
        }
        if(has41 == false)
        {
          zhiWuKaShu--;
        }
        if(has17 == false)
        {
          zhiWuKaShu--;
        }
        // No draw happens when the owned cards reach that count, when the level index is below
        // Maoxian, or when it is above 99; the else branch therefore always has an index from
        // Maoxian to 99.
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
                // Bonus ids are appended only when missing, so no id is stored twice; level 9
                // grants 20 and 33, and level 14 grants 41.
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
                // Levels below 18 unlock the next one by setting Maoxian to the index plus one;
                // level 18 raises wujinceng instead and leaves Maoxian unchanged.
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
            // The return takes about 5 seconds: 2 s after the click animation the curtain starts a
            // 7.5 s slide to y -13, and the scene changes 3 s into that slide.
            GetComponent<Animator>().Play("dianji");
            yield return new WaitForSeconds(2f);
            baimu.transform.DOMoveY(-13f, 7.5f).SetEase(Ease.OutQuart);
            yield return new WaitForSeconds(3f);
            SceneManager.LoadScene("Xuanguan");
        }
        else
        {
            bool owned = true;
            int number = Chouka();
            // The loop body always runs, so the draw above is replaced; drawing repeats until it
            // finds an id that scores doesn't contain.
            while(owned)
            {
              number = Chouka();
              Debug.Log(gameData.scores.Length);
              owned = false;
              for (int i = 0; i < gameData.scores.Length; i++)
              {
                if(gameData.scores[i] == number)     
                {            
                  owned = true;
                }
              }
            }
            // The tier is the index of the getXiyouGroup list that holds the drawn id, and it
            // stays 1 if none holds it.
            int xiyoudu = 1;
            for (int i = 0; i < 6; i++)
            {
              int[] group = getXiyouGroup(i);
              for (int j = 0; j < group.Length; j++)
              {
                if(number == group[j])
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
            // Tier 1 leaves the curtain colour unchanged; every other tier fades it over 0.8 s to
            // an opaque colour, e.g. grey (0.5, 0.5, 0.5) for tier 0.
            if(xiyoudu != 1)
            {
              // A default Color is transparent black, so alpha is set to 1 for the tint to show.
              Color tint = new Color();
              tint.a = 1;
              if(xiyoudu == 0)
              {
                tint.r = 0.5f;
                tint.g = 0.5f;
                tint.b = 0.5f;
              }
              if(xiyoudu == 2)
              {
                tint.r = 0.1352199f;
                tint.g = 0.8741f;
                tint.b = 1f;
              }
              if(xiyoudu == 3)
              {
                tint.r = 1f;
                tint.g = 0.3301886f;
                tint.b = 0.6654127f;
              }
              if(xiyoudu == 4)
              {
                tint.r = 1f;
                tint.g = 0.87f;
                tint.b = 0f;
              }
              if(xiyoudu == 5)
              {
                tint.r = 0.4f;
                tint.g = 0f;
                tint.b = 0f;
              }
              SpriteRenderer sp = baimu.GetComponent<SpriteRenderer>();
              DOTween.To(() => sp.color, x => sp.color = x, tint, 0.8f)
              .SetEase(Ease.OutCubic);  // 可选，设置插值模式
            }
            yield return new WaitForSeconds(1f);
            string savePath2 = Path.Combine(Application.persistentDataPath, "save.json");
            // gameData2 only carries the growing scores array; the save written below is gameData
            // with its scores replaced, so its other fields are kept.
            GameStart.GameData gameData2 = new GameStart.GameData();
            int[] newScores = gameData.scores;
            // Array.Resize copies into a new array, so gameData.scores stays untouched until it is
            // replaced just before saving.
            System.Array.Resize(ref newScores, newScores.Length + 1);
            newScores[newScores.Length - 1] = number;
            gameData2.scores = newScores;
            // Drawing 15 or 18 also grants 17 if it isn't owned yet; levels 9 and 14 then grant 20
            // and 33, or 41, in the same way.
            if(number == 15 || number == 18)
            {
                bool found = false;
                int[] scores = gameData2.scores;
                for (int i = 0; i < scores.Length; i++)
                {
                    if(scores[i] == 17)
                    {
                       found = true;
                    }
                }
                if(found == false)
                {
                    System.Array.Resize(ref scores, scores.Length + 1);
                    scores[scores.Length - 1] = 17;
                }
                gameData2.scores = scores;
            }
            if(First.guanqiaxuhao == 9)
            {
                bool found = false;
                int[] scores = gameData2.scores;
                for (int i = 0; i < scores.Length; i++)
                {
                    if(scores[i] == 20)
                    {
                       found = true;
                    }
                }
                if(found == false)
                {
                    System.Array.Resize(ref scores, scores.Length + 1);
                    scores[scores.Length - 1] = 20;
                }
                gameData2.scores = scores;
            }
            if(First.guanqiaxuhao == 9)
            {
                bool found = false;
                int[] scores = gameData2.scores;
                for (int i = 0; i < scores.Length; i++)
                {
                    if(scores[i] == 33)
                    {
                       found = true;
                    }
                }
                if(found == false)
                {
                    System.Array.Resize(ref scores, scores.Length + 1);
                    scores[scores.Length - 1] = 33;
                }
                gameData2.scores = scores;
            }
            if(First.guanqiaxuhao == 14)
            {
                Debug.Log("进");
                bool found = false;
                int[] scores = gameData2.scores;
                for (int i = 0; i < scores.Length; i++)
                {
                    if(scores[i] == 41)
                    {
                       found = true;
                       Debug.Log("有");
                    }
                }
                if(found == false)
                {
                    Debug.Log("无");
                    System.Array.Resize(ref scores, scores.Length + 1);
                    scores[scores.Length - 1] = 41;
                }
                gameData2.scores = scores;
            }
            // The index here always lies from Maoxian to 99, so progress only moves forward; e.g.
            // clearing index 5 with Maoxian 5 stores 6.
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
    /// Returns the card ids of one tier: states 1 to 5 each have their own list, and 0 or any other
    /// value gets the list declared first.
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
      // The roll runs from 1 to 10000 because the int overload's upper bound is exclusive. The
      // ranges give tier odds of 15%, 40%, 25%, 15%, 4.5% and 0.5%, and each id within a tier is
      // equally likely; e.g. a roll of 9700 picks tier 4, so 14, 38 and 40 each have a 1.5% chance
      // overall.
      int roll = UnityEngine.Random.Range(1, 10001);
      if(1 <= roll && roll <= 1500)
      {
        int[] group = getXiyouGroup(0);
        return group[UnityEngine.Random.Range(0, group.Length)];
      }
      if(1500 < roll && roll <= 5500)
      {
        int[] group = getXiyouGroup(1);
        return group[UnityEngine.Random.Range(0, group.Length)];
      }
      if(5500 < roll && roll <= 8000)
      {
        int[] group = getXiyouGroup(2);
        return group[UnityEngine.Random.Range(0, group.Length)];
      }
      if(8000 < roll && roll <= 9500)
      {
        int[] group = getXiyouGroup(3);
        return group[UnityEngine.Random.Range(0, group.Length)];
      }
      if(9500 < roll && roll <= 9950)
      {
        int[] group = getXiyouGroup(4);
        return group[UnityEngine.Random.Range(0, group.Length)];
      }
      if(9950 < roll && roll <= 10000)
      {
        int[] group = getXiyouGroup(5);
        return group[UnityEngine.Random.Range(0, group.Length)];
      }

      return roll;
    }
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // Uses scaled delta time, so liveTime stops growing while the time scale is 0.
        liveTime+=Time.deltaTime;
    }
}
