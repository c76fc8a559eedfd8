using UnityEngine;

/// <summary>
/// 选关场景里的直接开始：主菜单存进 yemian 的关卡，在选关场景开始时像点击那一关一样直接开始一次。
/// </summary>
public class FirstXuanguan : MonoBehaviour
{
    public static int yemian;

    void Start()
    {
        int guanqia0 = yemian;
        yemian = 0;
        if (guanqia0 == 0)
        {
            return;
        }
        foreach (guanqiaClick guanqia in FindObjectsOfType<guanqiaClick>())
        {
            if (guanqia.guanqiaxuhao == guanqia0)
            {
                guanqia.SendMessage("OnMouseDown");
                return;
            }
        }
    }
}
