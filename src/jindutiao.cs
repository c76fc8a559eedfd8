using UnityEngine;
using UnityEngine.Events;
using DG.Tweening;
using DG.Tweening.Plugins.Core.PathCore;

public class jindutiao : MonoBehaviour
{
    public int wellen;
    public bool isSheng;
    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        // Runs every frame; the one-shot rise is latched by isSheng so the tween starts once when
        // the wave count reaches wellen.
        First FirstScript = GameObject.Find("Main Camera").GetComponent<First>();
        if (wellen == FirstScript.wellen && isSheng == false)
        {
            isSheng = true;
            transform.DOLocalMoveY(0.071f, 1f);
        }
    }
}
