/*
 * Runs one clickable sprite button whose behaviour is chosen by the integer anniuId on each
 * instance, so one component serves many different buttons. On press, OnMouseDown swaps sprites to
 * show the pressed state. On release, OnMouseUp restores them and performs the action: toggling
 * caidan, rewriting fields of save.json under Application.persistentDataPath, changing resolution,
 * loading scenes, or switching speed and pause. Pause state is held in the static First.gameState
 * and speed in Time.timeScale, so every instance and the Update key handler act on the same shared
 * values. Each settings change reads save.json into GameStart.GameData, changes one field and
 * writes the whole object back.
 */
using System.Collections;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
public class anniuClick : MonoBehaviour
{
    /// <summary>
    /// 菜单
    /// </summary>
    public GameObject caidan;
    /// <summary>
    /// Picks which branches each handler takes. The ids the code checks are 0–8, 11–13, 17, 21–25,
    /// 31 and 99; any other id only gets the hover colour changes.
    /// </summary>
    public int anniuId;
    /// <summary>
    /// Which of anYj1–anYj6 must be assigned depends on the id: ids 11–13 use the first three, ids
    /// 0, 4–8, 17 and 31 use four, and ids 2, 3 and 23–25 use all six.
    /// </summary>
    public GameObject anYj1;
    public GameObject anYj2;
    public GameObject anYj3;
    public GameObject anYj4;
    public GameObject anYj5;
    public GameObject anYj6;
    /// <summary>
    /// OnMouseDown applies sp1–sp3 as pressed sprites and OnMouseUp applies sp4–sp6 as released
    /// sprites; id 1 instead puts sp1 and sp2 on this object's own renderer.
    /// </summary>
    public Sprite sp1;
    public Sprite sp2;
    public Sprite sp3;
    public Sprite sp4;
    public Sprite sp5;
    public Sprite sp6;
    /// <summary>
    /// Its colour follows the hover state, and for ids 4 and 8 its string shows the speed or the
    /// debug state.
    /// </summary>
    public TMP_Text text;
    /// <summary>
    /// Reset to the normal-speed string each time the game resumes from pause, because resuming
    /// also returns time scale to 1.
    /// </summary>
    public TMP_Text text2;
    private void OnMouseEnter()
    {
        // Every id gets the same highlight colour on hover.
        text.color = new Color(0.8405228f, 1f, 0.8333333f);
        if (anniuId == 0 || anniuId == 1 || anniuId == 2 || anniuId == 3 || anniuId == 4 || anniuId == 5 || anniuId == 6 || anniuId == 7 || anniuId == 8)
        {
            text.color = new Color(0.8405228f, 1f, 0.8333333f);
        }
    }
    private void OnMouseExit()
    {
        // Each of the three difficulty buttons has its own resting colour and returns early, so it
        // never reaches the shared green below.
        if (anniuId == 11)
        {
            text.color = new Color(0.0442f, 1f, 0f);
            return;
        }
        if (anniuId == 12)
        {
            text.color = new Color(0f, 0.8285f, 1f);
            return;
        }
        if (anniuId == 13)
        {
            // The blue component is 25.6 / 256 = 0.1.
            text.color = new Color(1f, 0f, 25.6f / 256.0f);
            return;
        }
        text.color = new Color(0.0442f, 1f, 0f);
        if (anniuId == 0 || anniuId == 1 || anniuId == 2 || anniuId == 3 || anniuId == 4 || anniuId == 5 || anniuId == 6 || anniuId == 7 || anniuId == 8)
        {
            text.color = new Color(0.0442f, 1f, 0f);
        }
    }
    /// <summary>
    /// Unity calls this every frame while the button is held after a click on its collider, so the
    /// effects below repeat each frame instead of once per click.
    /// </summary>
    private void OnMouseDrag()
    {
        if (anniuId == 5)//重置植物卡片冷却
        {
            GameObject[] cards = GameObject.FindGameObjectsWithTag("Card");
            foreach (GameObject item in cards)
            {
                Cardproperties card = item.GetComponent<Cardproperties>();
                if (card.nowcoolDown > 0)
                {
                    // Each frame of dragging takes 0.3 off every card that is still cooling, so at
                    // 60 frames per second one second of holding removes 18 units of cooldown.
                    card.nowcoolDown -= 0.3f;
                }
            }
        }
        if (anniuId == 6)
        {
            // The prefab is loaded and one copy is spawned at this button's position on every drag
            // frame, so holding the button produces a stream of copies.
            GameObject sun = Resources.Load<GameObject>("植物预设体/阳光");
            Vector3 position = gameObject.transform.position;
            Object.Instantiate(sun, position, Quaternion.identity);
        }
    }
    /// <summary>
    /// Only changes sprites to show which button of a group is pressed; the actions wait for
    /// OnMouseUp.
    /// </summary>
    private void OnMouseDown()
    {
        if (anniuId == 11 || anniuId == 12 || anniuId == 13) //난도 선택
        {
            anYj1.GetComponent<SpriteRenderer>().sprite = sp1;
            anYj2.GetComponent<SpriteRenderer>().sprite = sp2;
            anYj3.GetComponent<SpriteRenderer>().sprite = sp3;
        }
        // The menu group always gets the same layout, whichever of the five ids was pressed: anYj1
        // gets sp1, anYj6 gets sp3, and the four between them get sp2.
        if (anniuId == 2 || anniuId == 3 || anniuId == 23 || anniuId == 24 || anniuId == 25) //메뉴 버튼이벤트 처리
        {
            anYj1.GetComponent<SpriteRenderer>().sprite = sp1;
            anYj2.GetComponent<SpriteRenderer>().sprite = sp2;
            anYj3.GetComponent<SpriteRenderer>().sprite = sp2;
            anYj4.GetComponent<SpriteRenderer>().sprite = sp2;
            anYj5.GetComponent<SpriteRenderer>().sprite = sp2;
            anYj6.GetComponent<SpriteRenderer>().sprite = sp3;

        }
        // The four-button group works the same way: the first gets sp1, the last gets sp3, and the
        // middle two get sp2.
        if (anniuId == 0 || anniuId == 4 || anniuId == 5 || anniuId == 6 || anniuId == 7 || anniuId == 8 || anniuId == 31 || anniuId == 17) //加速 다음맵 버튼 이벤트
        {
            anYj1.GetComponent<SpriteRenderer>().sprite = sp1;
            anYj2.GetComponent<SpriteRenderer>().sprite = sp2;
            anYj3.GetComponent<SpriteRenderer>().sprite = sp2;
            anYj4.GetComponent<SpriteRenderer>().sprite = sp3;
        }
        // The pause button changes its own sprite, not a group's.
        if (anniuId == 1)//暂停游戏按钮
        {
            GetComponent<SpriteRenderer>().sprite = sp1;
        }
    }
    /// <summary>
    /// Checks run top to bottom and many branches return early, so an id handled by an earlier
    /// block that returns never reaches the blocks after it.
    /// </summary>
    private void OnMouseUp()
    {
        if (anniuId == 99) //대사 스킵 버튼
        {
            // LoadScene by name only works if the scene is in the build settings.
            SceneManager.LoadScene("Xuanguan 2");
        }
        if (anniuId == 21)  //메뉴 버튼
        {
            // Toggles caidan: if it is active it becomes inactive, and if it is inactive it
            // becomes active.
            if (caidan.activeSelf)
            {
                caidan.SetActive(false);
                return;
            }
            else if (!caidan.activeSelf)
            {
                caidan.SetActive(true);
                return;
            }
        }
        if (anniuId == 22)  //메뉴 취소 버튼
        {
            caidan.SetActive(false);
        }
        // Id 11 stores 1, id 12 stores 0 and id 13 stores 2 as the difficulty. The scene then
        // resets time scale and First's state fields and reloads.
        if (anniuId == 11 || anniuId == 12 || anniuId == 13) //난도 변경 버튼 이터
        {
            string jsonPath = System.IO.Path.Combine(Application.persistentDataPath, "save.json");
            // File.ReadAllText throws if save.json does not exist, so the file must already be
            // written before any settings button is used.
            string json = System.IO.File.ReadAllText(jsonPath);
            GameStart.GameData data = JsonUtility.FromJson<GameStart.GameData>(json);
            if (anniuId == 11)
            {
                data.Difficulty = 1;
            }
            if (anniuId == 12)
            {
                data.Difficulty = 0;
            }
            if (anniuId == 13)
            {
                data.Difficulty = 2;
            }
            json = JsonUtility.ToJson(data);
            System.IO.File.WriteAllText(jsonPath, json);
            // Time.timeScale carries over scene loads, so it is set back to 1 here; without this,
            // a game paused from the menu would reload frozen.
            Time.timeScale = 1f;
            First.gameState = 0;
            First.nowGezi = 0;
            SceneManager.LoadScene(SceneManager.GetActiveScene().name);
        }
        // Restores the released sprites for the menu group, then the matching id runs its own
        // action.
        if (anniuId == 2 || anniuId == 3 || anniuId == 23 || anniuId == 24 || anniuId == 25) //메뉴 버튼 이벤트
        {
            anYj1.GetComponent<SpriteRenderer>().sprite = sp4;
            anYj2.GetComponent<SpriteRenderer>().sprite = sp5;
            anYj3.GetComponent<SpriteRenderer>().sprite = sp5;
            anYj4.GetComponent<SpriteRenderer>().sprite = sp5;
            anYj5.GetComponent<SpriteRenderer>().sprite = sp5;
            anYj6.GetComponent<SpriteRenderer>().sprite = sp6;
            // Id 25 inverts the pingban flag in save.json and returns, so it never reaches the id
            // checks after it.
            if (anniuId == 25)
            {
                string jsonPath = System.IO.Path.Combine(Application.persistentDataPath, "save.json");
                string json = System.IO.File.ReadAllText(jsonPath);
                GameStart.GameData data = JsonUtility.FromJson<GameStart.GameData>(json);
                if (data.pingban)
                {
                    data.pingban = false;
                    json = JsonUtility.ToJson(data);
                    System.IO.File.WriteAllText(jsonPath, json);
                    return;
                }
                else if (!data.pingban)
                {
                    data.pingban = true;
                    json = JsonUtility.ToJson(data);
                    System.IO.File.WriteAllText(jsonPath, json);
                    return;
                }
            }
            if (anniuId == 23) //게임 전체 화면
            {
                string jsonPath = System.IO.Path.Combine(Application.persistentDataPath, "save.json");
                string json = System.IO.File.ReadAllText(jsonPath);
                GameStart.GameData data = JsonUtility.FromJson<GameStart.GameData>(json);
                // Inverts quanping and applies it right away with the saved width and height, then
                // saves the file.
                if (!data.quanping)
                {
                    data.quanping = true;
                    Screen.SetResolution(data.heng, data.shu, fullscreen: true);
                    json = JsonUtility.ToJson(data);
                    System.IO.File.WriteAllText(jsonPath, json);
                }
                else if (data.quanping)
                {
                    data.quanping = false;
                    Screen.SetResolution(data.heng, data.shu, fullscreen: false);
                    json = JsonUtility.ToJson(data);
                    System.IO.File.WriteAllText(jsonPath, json);
                }
            }
            if (anniuId == 24) //게임 화면 크기 변경
            {
                string jsonPath = System.IO.Path.Combine(Application.persistentDataPath, "save.json");
                string json = System.IO.File.ReadAllText(jsonPath);
                GameStart.GameData data = JsonUtility.FromJson<GameStart.GameData>(json);
                // Cycles 1280×720 → 1920×1080 → 2560×1440 → 1280×720 and keeps the fullscreen
                // flag; a saved width outside these three leaves both the file and the screen
                // unchanged.
                if (data.heng == 1280)
                {
                    data.heng = 1920;
                    data.shu = 1080;
                    Screen.SetResolution(data.heng, data.shu, data.quanping);
                    json = JsonUtility.ToJson(data);
                    System.IO.File.WriteAllText(jsonPath, json);
                    return;
                }
                else if (data.heng == 1920)
                {
                    data.heng = 2560;
                    data.shu = 1440;
                    Screen.SetResolution(data.heng, data.shu, data.quanping);
                    json = JsonUtility.ToJson(data);
                    System.IO.File.WriteAllText(jsonPath, json);
                    return;
                }
                else if (data.heng == 2560)
                {
                    data.heng = 1280;//1280,720
                    data.shu = 720;
                    Screen.SetResolution(data.heng, data.shu, data.quanping);
                    json = JsonUtility.ToJson(data);
                    System.IO.File.WriteAllText(jsonPath, json);
                    return;
                }
            }
            if (anniuId == 2) //홈으로 가기
            {
                // Resets time scale before leaving so the next scene does not start paused or sped
                // up.
                Time.timeScale = 1f;
                SceneManager.LoadScene("Xuanguan");
            }
            if (anniuId == 3) //현재 스테이지 재시작
            {
                Time.timeScale = 1f;
                // Restart clears First.gameState and First.nowGezi as well as time scale, the same
                // as a difficulty change, before reloading the active scene by name.
                First.gameState = 0;
                First.nowGezi = 0;
                SceneManager.LoadScene(SceneManager.GetActiveScene().name);
            }
            // Every id in this group stops here, so none of them reaches the speed or pause
            // handling below.
            return;
        }
        if (anniuId == 1)//暂停游戏
        {
            GetComponent<SpriteRenderer>().sprite = sp2;
            // Moves CaidanCanvas up to y = 999 to hide it (it is shown at y = -0.05), then sets
            // the playing state and normal speed.
            GameObject.Find("CaidanCanvas").transform.position = new Vector3(0.82f, 999, 0);
            First.gameState = (int)gameState.playing;
            Time.timeScale = 1f;
            text2.text = "点击加速";
        }


        // After restoring the released sprites, each id acts in turn. Id 0, and id 4 when time
        // scale is not 1, 2 or 3, fall through to the menu pause toggle at the end.
        if (anniuId == 0 || anniuId == 4 || anniuId == 5 || anniuId == 6 || anniuId == 7 || anniuId == 8 || anniuId == 31 || anniuId == 17) //가속 및 맵변경
        {
            anYj1.GetComponent<SpriteRenderer>().sprite = sp4;
            anYj2.GetComponent<SpriteRenderer>().sprite = sp5;
            anYj3.GetComponent<SpriteRenderer>().sprite = sp5;
            anYj4.GetComponent<SpriteRenderer>().sprite = sp6;
            if (anniuId == 17) //다음맵버튼
            {
                Time.timeScale = 1f;
                SceneManager.LoadScene("Xuanguan");
            }
            // Cycles the saved difficulty 0 → 2 → 1 → 0 without reloading the scene.
            if (anniuId == 31)//난이도버튼
            {
                string jsonPath = System.IO.Path.Combine(Application.persistentDataPath, "save.json");
                string json = System.IO.File.ReadAllText(jsonPath);
                GameStart.GameData data = JsonUtility.FromJson<GameStart.GameData>(json);
                if (data.Difficulty == 0)
                {
                    data.Difficulty = 2;
                    json = JsonUtility.ToJson(data);
                    System.IO.File.WriteAllText(jsonPath, json);
                    return;
                }
                else if (data.Difficulty == 2)
                {
                    data.Difficulty = 1;
                    json = JsonUtility.ToJson(data);
                    System.IO.File.WriteAllText(jsonPath, json);
                    return;
                }
                else if (data.Difficulty == 1)
                {
                    data.Difficulty = 0;
                    json = JsonUtility.ToJson(data);
                    System.IO.File.WriteAllText(jsonPath, json);
                    return;
                }
            }
            if (anniuId == 7)
            {
                // Acts only on the first object tagged Zombie, if there is one. It applies three
                // 9000-damage hits and then forces ZombieHp to 0.
                GameObject zombie = GameObject.FindGameObjectWithTag("Zombie");
                if (zombie == null)
                {
                    return;
                }
                zombie.GetComponent<Zombie>().TakeDamage(9000, 1);
                zombie.GetComponent<Zombie>().TakeDamage(9000, 1);
                zombie.GetComponent<Zombie>().TakeDamage(9000, 1);
                zombie.GetComponent<Zombie>().ZombieHp = 0;
                return;

            }
            // Ids 5 and 6 act only while dragging, so their release ends here.
            if (anniuId == 5 || anniuId == 6 || anniuId == 7)
            {
                return;
            }
            if (anniuId == 8)
            {
                // Inverts the static First.zuobi flag and shows its new state on this button's
                // label.
                if (First.zuobi)
                {
                    First.zuobi = false;
                    text.text = "Debug ： 关";
                    return;
                }
                else if (!First.zuobi)
                {
                    text.text = "Debug ： 开";
                    First.zuobi = true;
                    return;
                }

            }
            if (anniuId == 4)//加速
            {
                // The click sound plays before the speed check, so it plays on every press of id
                // 4.
                GetComponent<AudioSource>().Play();
                // Time.timeScale is compared exactly, so only the values 1, 2 and 3 change
                // anything. From 1 the game goes to 2x. From 2 it goes back to 1x. The timeScale 3
                // branch only runs if something else sets that speed.
                if (Time.timeScale == 1f)
                {

                    // First.jiasubeishu holds the chosen speed as its own static value alongside
                    // Time.timeScale.
                    First.jiasubeishu = 2f;
                    text.text = "当前速度2X";
                    Time.timeScale = 2f;
                    return;
                }
                else if (Time.timeScale == 2)
                {
                    First.jiasubeishu = 1f;
                    text.text = "点击加速";
                    Time.timeScale = 1f;
                    return;
                }
                else if (Time.timeScale == 3)
                {
                    First.jiasubeishu = 1f;
                    text.text = "点击加速";
                    Time.timeScale = 1f;
                    return;
                }
            }
            //菜单属性
            if (First.gameState == (int)gameState.playing)
            {
                // Opening the menu moves CaidanCanvas to its shown position, sets state 1 and
                // starts Pause, which sets time scale to 0 shortly afterwards.
                GetComponent<AudioSource>().Play();
                GameObject.Find("CaidanCanvas").transform.position = new Vector3(0.82f, -0.05f, 0);
                First.gameState = 1;  //游戏暂停状态
                StartCoroutine(Pause());
                return;
            }
            else if (First.gameState == 1) // 游戏运行
            {
                // Resuming always returns time scale to 1, so a game paused at 2x comes back at
                // normal speed.
                GameObject.Find("CaidanCanvas").transform.position = new Vector3(0.82f, 999, 0);
                First.gameState = (int)gameState.playing;
                Time.timeScale = 1f;
                text2.text = "点击加速";
                return;
            }
        }
    }
    void Start()
    {
        // Every instance resets the shared speed value to 1 when it starts, whatever its id.
        First.jiasubeishu = 1f;
    }
    void Update()
    {
        // Only the id 0 instance listens for keys, so Escape or Space opens or closes the menu the
        // same way as clicking that button.
        if (anniuId == 0)
        {


            if (Input.GetKeyDown(KeyCode.Escape) || Input.GetKeyDown(KeyCode.Space))
            {
                //菜单
                if (First.gameState == (int)gameState.playing)
                {
                    GetComponent<AudioSource>().Play();
                    GameObject.Find("CaidanCanvas").transform.position = new Vector3(0.82f, -0.05f, 0);
                    First.gameState = 1;
                    StartCoroutine(Pause());
                    return;
                }
                else if (First.gameState == 1)
                {
                    GameObject.Find("CaidanCanvas").transform.position = new Vector3(0.82f, 999, 0);
                    First.gameState = (int)gameState.playing;
                    Time.timeScale = 1f;
                    text2.text = "点击加速";
                    return;
                }


            }

        }
    }
    /// <summary>
    /// WaitForSeconds counts scaled time, so the 0.02 s wait runs at the current speed; at 2x it
    /// ends after about 0.01 real seconds, and then time scale is set to 0.
    /// </summary>
    IEnumerator Pause()
    {
        //等待一段时间再执行
        yield return new WaitForSeconds(0.02f);

        Time.timeScale = 0f;
    }
}
