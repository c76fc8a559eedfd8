/*
 * Fills the slots named "0", "1", and so on with card prefabs, in the order given by
 * gameData.scores in save.json. The slot names match what CardClick.Start parses into xuankage.
 */
using GameStart;
using System.IO;
using UnityEngine;
using DG.Tweening;

public class guanqiaStart : MonoBehaviour
{
    /// <summary>
    /// Indexed by the ids read from the save; an id outside the array throws.
    /// </summary>
    public GameObject[] cards;   //所有卡片 按id排列
    GameObject copyCard;
    // Start is called before the first frame update
    void Start()
    {
        string filePath = Path.Combine(Application.persistentDataPath, "save.json");
        if (File.Exists(filePath))
        {

            string json = File.ReadAllText(filePath);
            GameData gameData = JsonUtility.FromJson<GameData>(json);
            int tunka = 0;
            foreach (int id in gameData.scores)
            {

                // tunka counts up from 0, so the first saved id goes into slot "0".
                GameObject parentCard = GameObject.Find(tunka.ToString());
                copyCard = GameObject.Instantiate(cards[id], transform.position, transform.rotation);
                copyCard.transform.SetParent(parentCard.transform, true);
                // A zero-length tween snaps the copy to its slot's origin. The OnComplete kills
                // tweens on this starter's transform, not on the copy's.
                copyCard.transform.DOLocalMove(Vector3.zero, 0).SetEase(Ease.OutCirc).OnComplete(() =>
                {
                    transform.DOKill();
                });
                // Fixed scale applied after parenting, so it is relative to the slot.
                copyCard.transform.localScale = new Vector3(1.029246f, 0.7490278f,0.008400473f);
                tunka++;


             };

        }
        else
        {
            Debug.Log("存档文件不存在！");
        }
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
