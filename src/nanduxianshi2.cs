using UnityEngine;
using TMPro;

public class nanduxianshi2 : MonoBehaviour
{
    public TMP_Text text;
    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        // Rereads the save every frame to show the pingban setting as on or off.
        string filePath = System.IO.Path.Combine(Application.persistentDataPath, "save.json");
        string json = System.IO.File.ReadAllText(filePath);
        GameStart.GameData data = JsonUtility.FromJson<GameStart.GameData>(json);
        if (data.pingban == false)
        {
            text.text = ("关闭");
        }
        if (data.pingban == true)
        {
            text.text = ("开启");
        }
    }
}
