/*
 * Sets up a level when its entry is clicked and loads SampleScene; its Start hides or labels the
 * entry using the save file. OnMouseDown resets gameState, nowGezi and teshuState on First and
 * records guanqiaxuhao. The branch whose number equals guanqiaxuhao then sets BG and copies two
 * integer arrays into First.chuguaiZombies and First.zombieChuguai. A few levels also set a
 * non-zero teshuState. Levels 18 and 30 build those arrays from save.json in
 * Application.persistentDataPath, the same file Start reads. The save is read fresh on each use
 * and is never written here.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using TMPro;

public class guanqiaClick : MonoBehaviour
{
    public int guanqialeixing;//0欧洲 1中国 2美洲
    /// <summary>
    /// Selects which branch of OnMouseDown runs and is copied into First.guanqiaxuhao. Values below
    /// 50 are also gated by the save's Maoxian in Start, while 100 and 101 are always shown.
    /// </summary>
    public int guanqiaxuhao;
    /// <summary>
    /// Unity calls this when the object's collider is clicked. Each branch is a separate if on the
    /// same value, so at most one runs. A guanqiaxuhao with no branch leaves BG and both arrays as
    /// the previous level left them and still loads the scene.
    /// </summary>
    void OnMouseDown()
    {
        // These are static fields, so they outlive the scene change at the end, which is how the
        // loaded scene receives this level's setup.
        First.gameState = 0;
        First.nowGezi = 0;
        First.guanqiaxuhao = guanqiaxuhao;
        // Reset before the branches so that only levels 4, 9, 14, 100 and 101 end with a non-zero
        // teshuState (3, 4, 5, 1 and 2); every other level starts at 0.
        First.teshuState = 0;
        //0表示欧洲 1表示中国 2表示美洲 
        if (guanqiaxuhao == 0)
        {
            First.BG = 0;
            int[] ChuguaiZombies = { 0 };
            // Copying into a newly allocated array of the same length gives First its own array,
            // so later changes to it never touch the literal built here. Every branch follows this
            // pattern for both arrays.
            First.chuguaiZombies = new int[ChuguaiZombies.Length];
            System.Array.Copy(ChuguaiZombies, First.chuguaiZombies, ChuguaiZombies.Length);
            int[] ZombieChuguai = { 1, 1, 1, 2, 3, 4, 4, 8, 8, 12 };
            First.zombieChuguai = new int[ZombieChuguai.Length];
            System.Array.Copy(ZombieChuguai, First.zombieChuguai, ZombieChuguai.Length);
        }
        if (guanqiaxuhao == 1)
        {
            First.BG = 0;
            int[] ChuguaiZombies = { 0, 1 };
            First.chuguaiZombies = new int[ChuguaiZombies.Length];
            System.Array.Copy(ChuguaiZombies, First.chuguaiZombies, ChuguaiZombies.Length);
            int[] ZombieChuguai = { 1, 1, 1, 2, 3, 4, 6, 8, 12, 12 };
            First.zombieChuguai = new int[ZombieChuguai.Length];
            System.Array.Copy(ZombieChuguai, First.zombieChuguai, ZombieChuguai.Length);
        }
        if (guanqiaxuhao == 2)
        {
            First.BG = 0;
            int[] ChuguaiZombies = { 0, 1, 3 };
            First.chuguaiZombies = new int[ChuguaiZombies.Length];
            System.Array.Copy(ChuguaiZombies, First.chuguaiZombies, ChuguaiZombies.Length);
            int[] ZombieChuguai = { 1, 1, 1, 2, 3, 4, 4, 6, 8, 12 };
            First.zombieChuguai = new int[ZombieChuguai.Length];
            System.Array.Copy(ZombieChuguai, First.zombieChuguai, ZombieChuguai.Length);
        }
        if (guanqiaxuhao == 3)
        {
            First.BG = 0;
            int[] ChuguaiZombies = { 0, 1, 4 };
            First.chuguaiZombies = new int[ChuguaiZombies.Length];
            System.Array.Copy(ChuguaiZombies, First.chuguaiZombies, ChuguaiZombies.Length);
            int[] ZombieChuguai = { 1, 1, 1, 2, 3, 4, 6, 8, 12, 12 };
            First.zombieChuguai = new int[ZombieChuguai.Length];
            System.Array.Copy(ZombieChuguai, First.zombieChuguai, ZombieChuguai.Length);
        }
        if (guanqiaxuhao == 4)
        {
            First.teshuState = 3;
            First.BG = 0;
            int[] ChuguaiZombies = { 0, 1, 2, 3, 4 };
            First.chuguaiZombies = new int[ChuguaiZombies.Length];
            System.Array.Copy(ChuguaiZombies, First.chuguaiZombies, ChuguaiZombies.Length);
            int[] ZombieChuguai = { 10, 10, 10, 30, 10, 10, 10, 10, 10, 10, 10, 10, 10, 10, 20, 20, 20, 20, 20, 20, 20, 20, 30, 30, 30, 30, 30, 40, 40, 50 };
            First.zombieChuguai = new int[ZombieChuguai.Length];
            System.Array.Copy(ZombieChuguai, First.zombieChuguai, ZombieChuguai.Length);
        }
        if (guanqiaxuhao == 5)
        {
            First.BG = 0;
            int[] ChuguaiZombies = { 0, 2 };
            First.chuguaiZombies = new int[ChuguaiZombies.Length];
            System.Array.Copy(ChuguaiZombies, First.chuguaiZombies, ChuguaiZombies.Length);
            int[] ZombieChuguai = { 1, 1, 1, 4, 4, 4, 6, 8, 12, 14 };
            First.zombieChuguai = new int[ZombieChuguai.Length];
            System.Array.Copy(ZombieChuguai, First.zombieChuguai, ZombieChuguai.Length);
        }
        if (guanqiaxuhao == 6)
        {
            First.BG = 0;
            int[] ChuguaiZombies = { 0, 1, 2, 6 };
            First.chuguaiZombies = new int[ChuguaiZombies.Length];
            System.Array.Copy(ChuguaiZombies, First.chuguaiZombies, ChuguaiZombies.Length);
            int[] ZombieChuguai = { 1, 1, 1, 2, 3, 4, 6, 8, 12, 12, 12, 12, 12, 16, 16, 16, 18, 18, 18, 26 };
            First.zombieChuguai = new int[ZombieChuguai.Length];
            System.Array.Copy(ZombieChuguai, First.zombieChuguai, ZombieChuguai.Length);
        }
        if (guanqiaxuhao == 7)
        {
            First.BG = 0;
            int[] ChuguaiZombies = { 0, 1, 2, 5 };
            First.chuguaiZombies = new int[ChuguaiZombies.Length];
            System.Array.Copy(ChuguaiZombies, First.chuguaiZombies, ChuguaiZombies.Length);
            int[] ZombieChuguai = { 1, 1, 1, 2, 3, 4, 6, 8, 12, 12, 12, 12, 12, 16, 16, 16, 18, 18, 18, 26 };
            First.zombieChuguai = new int[ZombieChuguai.Length];
            System.Array.Copy(ZombieChuguai, First.zombieChuguai, ZombieChuguai.Length);
        }
        if (guanqiaxuhao == 8)
        {
            First.BG = 0;
            int[] ChuguaiZombies = { 0, 2, 3, 4, 5, 6 };
            First.chuguaiZombies = new int[ChuguaiZombies.Length];
            System.Array.Copy(ChuguaiZombies, First.chuguaiZombies, ChuguaiZombies.Length);
            int[] ZombieChuguai = { 1, 1, 4, 4, 6, 6, 6, 8, 12, 12, 12, 12, 12, 16, 16, 16, 18, 18, 18, 26, 26, 30, 30, 34, 36 };
            First.zombieChuguai = new int[ZombieChuguai.Length];
            System.Array.Copy(ZombieChuguai, First.zombieChuguai, ZombieChuguai.Length);
        }
        if (guanqiaxuhao == 9)
        {
            First.teshuState = 4;
            First.BG = 0;
            int[] ChuguaiZombies = { 0, 1, 2, 3, 4, 5, 6 };
            First.chuguaiZombies = new int[ChuguaiZombies.Length];
            System.Array.Copy(ChuguaiZombies, First.chuguaiZombies, ChuguaiZombies.Length);
            int[] ZombieChuguai = { 4, 4, 4, 8, 8, 8, 12, 12, 12, 16 };
            First.zombieChuguai = new int[ZombieChuguai.Length];
            System.Array.Copy(ZombieChuguai, First.zombieChuguai, ZombieChuguai.Length);
        }
        //中国
        //0表示欧洲 1表示中国 2表示美洲 
        if (guanqiaxuhao == 10)
        {
            // Levels 10 to 14 set BG to 1 and levels 15 to 17 and 19 set it to 2. Levels 0 to 9,
            // 30, 100 and 101 use 0, and level 18 picks its own.
            First.BG = 1;
            int[] ChuguaiZombies = { 0, 7 };
            First.chuguaiZombies = new int[ChuguaiZombies.Length];
            System.Array.Copy(ChuguaiZombies, First.chuguaiZombies, ChuguaiZombies.Length);
            int[] ZombieChuguai = { 1, 1, 1, 4, 4, 4, 6, 8, 12, 14 };
            First.zombieChuguai = new int[ZombieChuguai.Length];
            System.Array.Copy(ZombieChuguai, First.zombieChuguai, ZombieChuguai.Length);
        }
        if (guanqiaxuhao == 11)
        {
            First.BG = 1;
            int[] ChuguaiZombies = { 0, 1, 7, 8 };
            First.chuguaiZombies = new int[ChuguaiZombies.Length];
            System.Array.Copy(ChuguaiZombies, First.chuguaiZombies, ChuguaiZombies.Length);
            int[] ZombieChuguai = { 1, 1, 1, 4, 4, 4, 6, 8, 12, 14, 16, 16, 16, 20, 24 };
            First.zombieChuguai = new int[ZombieChuguai.Length];
            System.Array.Copy(ZombieChuguai, First.zombieChuguai, ZombieChuguai.Length);
        }
        if (guanqiaxuhao == 12)
        {
            First.BG = 1;
            int[] ChuguaiZombies = { 0, 1, 4, 11 };
            First.chuguaiZombies = new int[ChuguaiZombies.Length];
            System.Array.Copy(ChuguaiZombies, First.chuguaiZombies, ChuguaiZombies.Length);
            int[] ZombieChuguai = { 1, 1, 1, 4, 4, 4, 6, 8, 12, 14, 16, 16, 16, 20, 24 };
            First.zombieChuguai = new int[ZombieChuguai.Length];
            System.Array.Copy(ZombieChuguai, First.zombieChuguai, ZombieChuguai.Length);
        }
        if (guanqiaxuhao == 13)
        {
            First.BG = 1;
            int[] ChuguaiZombies = { 0, 4, 5, 7, 11, 12 };
            First.chuguaiZombies = new int[ChuguaiZombies.Length];
            System.Array.Copy(ChuguaiZombies, First.chuguaiZombies, ChuguaiZombies.Length);
            int[] ZombieChuguai = { 2, 1, 4, 4, 6, 6, 6, 8, 12, 12, 12, 12, 12, 16, 16, 16, 18, 18, 18, 26 };
            First.zombieChuguai = new int[ZombieChuguai.Length];
            System.Array.Copy(ZombieChuguai, First.zombieChuguai, ZombieChuguai.Length);
        }
        if (guanqiaxuhao == 14)
        {
            First.teshuState = 5;
            First.BG = 1;
            int[] ChuguaiZombies = { 0, 1, 2 };
            First.chuguaiZombies = new int[ChuguaiZombies.Length];
            System.Array.Copy(ChuguaiZombies, First.chuguaiZombies, ChuguaiZombies.Length);
            int[] ZombieChuguai = { 1, 1, 1, 2, 3, 4, 6, 8, 12, 12, 12, 12, 12, 12, 16, 16, 16, 16, 24, 24 };
            First.zombieChuguai = new int[ZombieChuguai.Length];
            System.Array.Copy(ZombieChuguai, First.zombieChuguai, ZombieChuguai.Length);
        }
        //美洲
        //0表示欧洲 1表示中国 2表示美洲 
        if (guanqiaxuhao == 15)
        {
            First.BG = 2;
            int[] ChuguaiZombies = { 0, 1, 9 };
            First.chuguaiZombies = new int[ChuguaiZombies.Length];
            System.Array.Copy(ChuguaiZombies, First.chuguaiZombies, ChuguaiZombies.Length);
            int[] ZombieChuguai = { 2, 1, 4, 4, 6, 6, 6, 8, 12, 12, 12, 12, 12, 16, 16, 16, 18, 18, 18, 26 };
            First.zombieChuguai = new int[ZombieChuguai.Length];
            System.Array.Copy(ZombieChuguai, First.zombieChuguai, ZombieChuguai.Length);
        }
        if (guanqiaxuhao == 16)
        {
            First.BG = 2;
            int[] ChuguaiZombies = { 0, 1, 2, 4, 9 };
            First.chuguaiZombies = new int[ChuguaiZombies.Length];
            System.Array.Copy(ChuguaiZombies, First.chuguaiZombies, ChuguaiZombies.Length);
            int[] ZombieChuguai = { 2, 1, 4, 4, 6, 6, 6, 8, 12, 12, 12, 12, 12, 16, 16, 16, 18, 18, 18, 26 };
            First.zombieChuguai = new int[ZombieChuguai.Length];
            System.Array.Copy(ZombieChuguai, First.zombieChuguai, ZombieChuguai.Length);
        }
        if (guanqiaxuhao == 17)
        {
            First.BG = 2;
            int[] ChuguaiZombies = { 0, 3, 5, 8, 9, 10, 12 };
            First.chuguaiZombies = new int[ChuguaiZombies.Length];
            System.Array.Copy(ChuguaiZombies, First.chuguaiZombies, ChuguaiZombies.Length);
            int[] ZombieChuguai = { 1, 1, 4, 4, 6, 6, 6, 8, 12, 12, 12, 12, 12, 16, 16, 16, 18, 18, 18, 26, 26, 30, 30, 34, 36 };
            First.zombieChuguai = new int[ZombieChuguai.Length];
            System.Array.Copy(ZombieChuguai, First.zombieChuguai, ZombieChuguai.Length);
        }
        if (guanqiaxuhao == 18)
        {
            // For level 18, the save's wujinceng decides how many slots of the seven-element first
            // array are randomised and how much is added to every entry of the second array.
            string filePath2 = System.IO.Path.Combine(Application.persistentDataPath, "save.json");
            string jsonData2 = System.IO.File.ReadAllText(filePath2);
            GameStart.GameData gameData2 = JsonUtility.FromJson<GameStart.GameData>(jsonData2);
            // Random.Range with int arguments excludes its upper bound, so BG is 0, 1 or 2; for
            // wujinceng 0 and 1 this is overridden to 0 below.
            First.BG = Random.Range(0, 3);
            // Index 0 is never randomised, so it stays 0 for every wujinceng. Slots the tiers
            // below leave unfilled also stay 0; for example, at wujinceng 3 indices 4 to 6 remain
            // 0.
            int[] ChuguaiZombies ={0,
            0,
            0,
            0,
            0,
            0,
            0};
            // The three tiers cover every integer without overlap. Up to 5 fills indices 1 to 3, 6
            // to 15 fills 1 to 5, and above 15 fills 1 to 6. Each value is from 0 to 12, since
            // Range(0, 13) excludes 13.
            if (gameData2.wujinceng <= 5)
            {
                ChuguaiZombies[1] = Random.Range(0, 13);
                ChuguaiZombies[2] = Random.Range(0, 13);
                ChuguaiZombies[3] = Random.Range(0, 13);
            }
            if (gameData2.wujinceng <= 15 && gameData2.wujinceng > 5)
            {
                ChuguaiZombies[1] = Random.Range(0, 13);
                ChuguaiZombies[2] = Random.Range(0, 13);
                ChuguaiZombies[3] = Random.Range(0, 13);
                ChuguaiZombies[4] = Random.Range(0, 13);
                ChuguaiZombies[5] = Random.Range(0, 13);
            }
            if (gameData2.wujinceng > 15)
            {
                ChuguaiZombies[1] = Random.Range(0, 13);
                ChuguaiZombies[2] = Random.Range(0, 13);
                ChuguaiZombies[3] = Random.Range(0, 13);
                ChuguaiZombies[4] = Random.Range(0, 13);
                ChuguaiZombies[5] = Random.Range(0, 13);
                ChuguaiZombies[6] = Random.Range(0, 13);
            }
            // Checked after the tiers, so these fixed lists replace the random values already
            // drawn for wujinceng 0 and 1 and also force BG back to 0.
            if (gameData2.wujinceng == 0)
            {
                ChuguaiZombies[0] = 0;
                ChuguaiZombies[1] = 0;
                ChuguaiZombies[2] = 0;
                ChuguaiZombies[3] = 0;
                ChuguaiZombies[4] = 1;
                ChuguaiZombies[5] = 1;
                ChuguaiZombies[6] = 1;
                First.BG = 0;
            }
            if (gameData2.wujinceng == 1)
            {
                ChuguaiZombies[0] = 0;
                ChuguaiZombies[1] = 0;
                ChuguaiZombies[2] = 1;
                ChuguaiZombies[3] = 1;
                ChuguaiZombies[4] = 2;
                ChuguaiZombies[5] = 2;
                ChuguaiZombies[6] = 2;
                First.BG = 0;
            }
            First.chuguaiZombies = new int[ChuguaiZombies.Length];
            System.Array.Copy(ChuguaiZombies, First.chuguaiZombies, ChuguaiZombies.Length);
            // Base list used as written when wujinceng is below 5. The loops below adjust its 20
            // entries in place before the copy.
            int[] ZombieChuguai = { 1, 1, 1, 2, 3, 3, 4, 4, 6, 8, 8, 8, 12, 12, 12, 16, 18, 20, 24, 48 };
            // There are two raises: 5 to 10 adds 1 to each entry, and above 10 adds wujinceng - 9.
            // At wujinceng 10 the first entry goes from 1 to 2 and the last from 48 to 49.
            // Wujinceng 11 adds 2, so the step stays continuous, and wujinceng 20 adds 11, making
            // the last entry 59.
            if (gameData2.wujinceng >= 5 && gameData2.wujinceng <= 10)
            {
                for (int i = 0; i < ZombieChuguai.Length; i++)
                {
                    ZombieChuguai[i]++;
                }
            }
            if (gameData2.wujinceng > 10)
            {
                for (int i = 0; i < ZombieChuguai.Length; i++)
                {
                    ZombieChuguai[i] = ZombieChuguai[i] + (gameData2.wujinceng - 9);
                }
            }
            First.zombieChuguai = new int[ZombieChuguai.Length];
            System.Array.Copy(ZombieChuguai, First.zombieChuguai, ZombieChuguai.Length);
        }
        if (guanqiaxuhao == 19)
        {
            First.BG = 2;
            int[] ChuguaiZombies = { 11 };
            First.chuguaiZombies = new int[ChuguaiZombies.Length];
            System.Array.Copy(ChuguaiZombies, First.chuguaiZombies, ChuguaiZombies.Length);
            int[] ZombieChuguai = { 1, 1, 1, 2, 3, 4, 6, 8, 12, 12 };
            First.zombieChuguai = new int[ZombieChuguai.Length];
            System.Array.Copy(ZombieChuguai, First.zombieChuguai, ZombieChuguai.Length);
        }
        if (guanqiaxuhao == 30)
        {
            // For the custom level, both arrays come from the save's CustomZombieList and
            // CustomSpawnNumber and take whatever lengths the save holds. They are copied so First
            // keeps its own arrays, and BG is fixed at 0.
            string filePath3 = System.IO.Path.Combine(Application.persistentDataPath, "save.json");
            string jsonData3 = System.IO.File.ReadAllText(filePath3);
            GameStart.GameData gameData3 = JsonUtility.FromJson<GameStart.GameData>(jsonData3);
            First.BG = 0;
            int[] ChuguaiZombies = gameData3.CustomZombieList;
            First.chuguaiZombies = new int[ChuguaiZombies.Length];
            System.Array.Copy(ChuguaiZombies, First.chuguaiZombies, ChuguaiZombies.Length);
            int[] ZombieChuguai = gameData3.CustomSpawnNumber;
            First.zombieChuguai = new int[ZombieChuguai.Length];
            System.Array.Copy(ZombieChuguai, First.zombieChuguai, ZombieChuguai.Length);
        }
        if (guanqiaxuhao == 100)
        {
            First.teshuState = 1;
            First.BG = 0;
            int[] ChuguaiZombies = { 0, 2, 3, 5, 6, 7, 8 };
            First.chuguaiZombies = new int[ChuguaiZombies.Length];
            System.Array.Copy(ChuguaiZombies, First.chuguaiZombies, ChuguaiZombies.Length);
            int[] ZombieChuguai = { 1, 1, 1, 1, 2, 2, 2, 2, 3, 3, 3, 3, 3, 4, 4, 4, 4, 4, 4, 4, 4, 5, 6, 7, 9, 12, 14, 16, 16, 16, 16, 20, 20, 22, 24, 24, 26, 26, 26, 26, 29, 35 };
            First.zombieChuguai = new int[ZombieChuguai.Length];
            System.Array.Copy(ZombieChuguai, First.zombieChuguai, ZombieChuguai.Length);
        }
        if (guanqiaxuhao == 101)
        {
            First.teshuState = 2;
            First.BG = 0;
            int[] ChuguaiZombies = { 3 };
            First.chuguaiZombies = new int[ChuguaiZombies.Length];
            System.Array.Copy(ChuguaiZombies, First.chuguaiZombies, ChuguaiZombies.Length);
            int[] ZombieChuguai = { 2, 2, 2, 4, 6, 6, 8, 10, 12, 16, 20, 24, 26, 28 };
            First.zombieChuguai = new int[ZombieChuguai.Length];
            System.Array.Copy(ZombieChuguai, First.zombieChuguai, ZombieChuguai.Length);
        }
        // Runs only after the branch has filled in First, so the new scene starts with this
        // level's values; it runs for any guanqiaxuhao, even one with no branch.
        SceneManager.LoadScene("SampleScene");
    }
    /// <summary>
    /// Runs once when the entry first becomes active. It reads the same save.json as OnMouseDown to
    /// decide visibility and the label text.
    /// </summary>
    void Start()
    {
        string filePath = System.IO.Path.Combine(Application.persistentDataPath, "save.json");
        string jsonData = System.IO.File.ReadAllText(filePath);
        GameStart.GameData gameData = JsonUtility.FromJson<GameStart.GameData>(jsonData);
        // Only entries under 50 are gated by progress. With Maoxian 3, entries 4 to 19 and 30 are
        // hidden, while 100 and 101 never are.
        if (guanqiaxuhao < 50 && guanqiaxuhao > gameData.Maoxian)
        {
            // Deactivating does not end this Start call, so the label below is still set on a
            // hidden entry.
            gameObject.SetActive(false);
        }
        // Each named entry sets its own label and returns, so the numbered label at the end does
        // not overwrite it.
        if (guanqiaxuhao == 100)
        {
            // Looks up the child Challenge_Window and then its child Text (TMP) by name, so both
            // names must match the object's hierarchy.
            transform.Find("Challenge_Window").Find("Text (TMP)").gameObject.GetComponent<TMP_Text>().SetText("随机植物");
            return;
        }
        if (guanqiaxuhao == 101)
        {
            transform.Find("Challenge_Window").Find("Text (TMP)").gameObject.GetComponent<TMP_Text>().SetText("锤子舞会");
            return;
        }
        if (guanqiaxuhao == 18)
        {
            // Appends the save's current wujinceng to the fixed prefix; for example, wujinceng 7
            // appends 7.
            transform.Find("Challenge_Window").Find("Text (TMP)").gameObject.GetComponent<TMP_Text>().SetText("无穷：" + gameData.wujinceng);
            return;
        }
        // Other entries show a one-based number: guanqiaxuhao 0 shows 1 and the custom entry 30
        // shows 31.
        transform.Find("Challenge_Window").Find("Text (TMP)").gameObject.GetComponent<TMP_Text>().SetText("第" + (guanqiaxuhao + 1) + "关");
    }
    void Update()
    {
    }
}
