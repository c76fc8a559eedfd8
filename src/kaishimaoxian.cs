/*
 * Swaps the sprite to jinle on hover and back to meijin on exit. On click it loads a scene chosen
 * by ID: 10, 11 and 12 each load a fixed scene, while any other ID is stored before loading
 * Xuanguan.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class kaishimaoxian : MonoBehaviour
{
    //ID对应后面的if
    public int ID;
    public Sprite meijin;
    public Sprite jinle;
    void OnMouseEnter()
    {
        GetComponent<SpriteRenderer>().sprite = jinle;
    }
    void OnMouseExit()
    {
        GetComponent<SpriteRenderer>().sprite = meijin;
    }
    void OnMouseDown()
    {
        //进入主菜单
        if (ID == 10)
        {
            SceneManager.LoadScene("Zhucaidan");
            return;
        }
        //开始冒险
        if (ID == 11)
        {
            SceneManager.LoadScene("Xuanguan 1");
            return;
        }
        //进入小游戏场景
        if (ID == 12)
        {
            SceneManager.LoadScene("Xuanguan");
            return;
        }
        //进入小游戏并直接开始
        FirstXuanguan.yemian = ID;
        SceneManager.LoadScene("Xuanguan");
    }
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }
}
