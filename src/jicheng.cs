/*
 * Shows an enlarged copy of the card picked by First.cardID with its name and description, then
 * fades the baimu sprite out. Its starting tint comes from First.xiyoudu: 1 keeps the current
 * color, 0 and 2 to 5 set fixed colors, and any other value gives opaque black.
 */
using DG.Tweening;
using UnityEngine;
using TMPro;

public class jicheng : MonoBehaviour
{
    public GameObject baimu;
    public TMP_Text text1;
    public TMP_Text text2;
    public GameObject[] cardlist;
    void Start()
    {
        Vector3 pos = new Vector3(0.03f, 1.61f, 0);
        // cardlist needs an entry at First.cardID, and that prefab must carry CardClick for the
        // texts.
        GameObject gm = Instantiate(cardlist[First.cardID], pos, Quaternion.identity);
        gm.transform.localScale = new Vector3(1.8f, 1.8f, 1);
        CardClick kcon = gm.GetComponent<CardClick>();
        text1.text = kcon.namea;
        text2.text = kcon.jieshao;
        Color thisColor = baimu.GetComponent<SpriteRenderer>().color;
        SpriteRenderer sp = baimu.GetComponent<SpriteRenderer>();
        int state = First.xiyoudu;
        if (state != 1)//不是经典模式 
        {


            thisColor = new Color();
            thisColor.a = 1f;
            if (state == 0)
            {
                thisColor.r = 0.5f;
                thisColor.g = 0.5f;
                thisColor.b = 0.5f;
            }
            if (state == 2)
            {
                thisColor.r = 0.1352199f;
                thisColor.g = 0.8741f;
                thisColor.b = 1f;
            }
            if (state == 3)
            {
                thisColor.r = 1f;
                thisColor.g = 0.3301886f;
                thisColor.b = 0.6654127f;
            }
            if (state == 4)
            {
                thisColor.r = 1f;
                thisColor.g = 0.87f;
                thisColor.b = 0f;
            }
            if (state == 5)
            {
                thisColor.r = 0.4f;
                thisColor.g = 0f;
                thisColor.b = 0f;
            }
            sp.color = thisColor;
        }
        // The tween reads sp.color each step and drives only alpha to 0 over 0.6 seconds, keeping
        // the tint; with state 1 it fades from the sprite's existing color.
        Color targetColor = thisColor;
        targetColor.a = 0f; // 设置目标透明度
        DOTween.To(() => sp.color, x => sp.color = x, targetColor, 0.6f)
            .SetEase(Ease.OutCubic); // 应用缓动函数
    }

    // Update is called once per frame
    void Update()
    {

    }
}
