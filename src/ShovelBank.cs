/*
 * Keeps the static chanziNaqi flag: Shovel follows the mouse while it is set, and CardClick
 * refuses card clicks. A click toggles it only in the playing state, not while a plant is held,
 * and not when guanqiaxuhao is 4 or 9. A right click clears it, with a sound on each change.
 */
using UnityEngine;

public class ShovelBank : MonoBehaviour
{
    /// <summary>
    /// Static, so it is shared by all instances; Start resets it when a scene loads.
    /// </summary>
    public static bool chanziNaqi;

    private void OnMouseDown()
    {
        if(First.gameState != (int)gameState.playing)
        {
            return;    //战斗外无效
        }

        if (CardClick.isPlanting == true)
        {
            return;
        }

        if (First.guanqiaxuhao == 4 || First.guanqiaxuhao == 9) 
        {
            return;
        }

        if(chanziNaqi == true)
        {
            chanziNaqi = false;
            GetComponent<AudioSource>().Play();
        }
        else
        {
            chanziNaqi = true;
            GetComponent<AudioSource>().Play();
        }

    }

    // Start is called before the first frame update
    void Start()
    {
        chanziNaqi = false;
    }

    // Update is called once per frame
    void Update()
    {
        
        // A right click drops the shovel even in the guanqiaxuhao levels where a click could not
        // pick it up.
        if(chanziNaqi && Input.GetMouseButtonDown(1))
        {
            chanziNaqi = false;
            GetComponent<AudioSource>().Play();
        }
    }
}
