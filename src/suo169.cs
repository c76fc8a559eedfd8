/*
 * Every frame, reads the pingban flag from save.json and sets the main camera's orthographic size
 * to 6.8 when it is set or 5 when not. In the Zhucaidan scene it also moves this object to y 2.04
 * or y 0, at z -10.
 */
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class suo169 : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        string savePath = Path.Combine(Application.persistentDataPath, "save.json");
        string json = File.ReadAllText(savePath);
        GameStart.GameData load = JsonUtility.FromJson<GameStart.GameData>(json);
        if (load.pingban)
        {
            Camera.main.orthographicSize = 6.8f;
            if (SceneManager.GetActiveScene().name == "Zhucaidan")
            {
                transform.position = new Vector3(0f, 2.04f, -10f);
            }
        }
        else
        {
            Camera.main.orthographicSize = 5f;
            if (SceneManager.GetActiveScene().name == "Zhucaidan")
            {
                transform.position = new Vector3(0f, 0f, -10f);
            }
        }
    }
}
