using UnityEngine;
using TMPro;

public class nanduxianshi : MonoBehaviour
{
    public TMP_Text text;
    // Start is called before the first frame update
    void Start()
    {


        // Reads save.json synchronously; throws if the file does not exist. A Difficulty outside
        // 0–2 leaves the text unchanged.
        string filePath = System.IO.Path.Combine(Application.persistentDataPath, "save.json");
        string json = System.IO.File.ReadAllText(filePath);
        GameStart.GameData data = JsonUtility.FromJson<GameStart.GameData>(json);
        if (data.Difficulty == 0)
        {
            text.text = ("正常");
        }
        if (data.Difficulty == 1)
        {
            text.text = ("简单");
        }
        if (data.Difficulty == 2)
        {
            text.text = ("困难");
        }
    }

    // Update is called once per frame
    void Update()
    {

    }
}
