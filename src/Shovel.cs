/*
 * Moves the shovel sprite with the mouse, offset up and to the right, while ShovelBank.chanziNaqi
 * is set. Otherwise it puts the shovel back at one of two fixed spots, chosen by gameData.pingban
 * from save.json. It also restores the sorting order captured in Start.
 */
using UnityEngine;
using GameStart;
using System.IO;

public class Shovel : MonoBehaviour
{
    [SerializeField]
    private SpriteRenderer sr;
    [SerializeField]
    private int orOrder;
    // Start is called before the first frame update
    void Start()
    {
        // Captures the editor's sorting order, so it can be restored after the raised order used
        // while carrying.
        orOrder = sr.sortingOrder;
    }

    // Update is called once per frame
    void Update()
    {
        
        if (ShovelBank.chanziNaqi == true)
        {
            Vector3 mousePos = Input.mousePosition;  
            Vector3 worldPos = Camera.main.ScreenToWorldPoint(mousePos);
            // Drops the camera's depth so the shovel stays on the z = 0 plane.
            worldPos.z = 0;
            worldPos.x += 0.35f;
            worldPos.y += 0.30f;
            gameObject.transform.position = worldPos;
            sr.sortingOrder = 3000;
        }
        else
        {
            // Read again on every idle frame; File.ReadAllText throws if the save file is absent.
            GameData gameData = JsonUtility.FromJson<GameData>(File.ReadAllText(Path.Combine(Application.persistentDataPath, "save.json")));
            gameObject.transform.position = new Vector3(6.66f, 4.045f, 0f);
            if (gameData.pingban == true)
            {
                gameObject.transform.position = new Vector3(7.03f, 4.59f, 0f);
            }
            gameObject.transform.localScale = new Vector3(1f, 1f, 1f);
            sr.sortingOrder = orOrder;
        }
    }
}
