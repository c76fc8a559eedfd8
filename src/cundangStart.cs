using System.IO;
using UnityEngine;

namespace GameStart
{
    /// <summary>
    /// 主菜单上的存档启动：没有存档时写入默认存档，已有的存档不动。
    /// </summary>
    public class cundangStart : MonoBehaviour
    {
        void Awake()
        {
            string savePath = Path.Combine(Application.persistentDataPath, "save.json");
            if (!File.Exists(savePath))
            {
                File.WriteAllText(savePath, JsonUtility.ToJson(new GameData()));
            }
        }
    }
}
