using UnityEngine;
using System.IO;
public class fenbianlv : MonoBehaviour
{
    public TMPro.TMP_Text text;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        string saveFile = Path.Combine(Application.persistentDataPath, "save.json");
        // The save file is read and parsed every frame; a missing or bad file throws here.
        GameStart.GameData data = JsonUtility.FromJson<GameStart.GameData>(File.ReadAllText(saveFile));

        if (!data.quanping)

        {

            // Shows width*height and window mode from the saved settings.
            text.text =  data.heng.ToString() + "*" + data.shu.ToString() + "，" + "窗口";

        }
        if (data.quanping)

        {

            text.text =  data.heng.ToString() + "*" + data.shu.ToString() + "，" + "全屏";

        }
    }
}
