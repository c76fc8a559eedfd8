using System;

namespace GameStart
{
    /// <summary>
    /// The save (save.json in persistentDataPath). Each field starts at the first save's value.
    /// </summary>
    [Serializable]
    public class GameData
    {
        public int[] scores = { 0, 1, 5 };  // 拥有的卡牌
        public int Maoxian;                 // 冒险进度
        public int wujinceng;               // 无尽层数
        public int Difficulty;
        public bool pingban;
        public bool quanping;
        public int heng = 1280;
        public int shu = 720;
        public float music = 1;
        public float sf = 1;
        public int[] CustomZombieList = { 0 };
        public int[] CustomSpawnNumber = { 1, 1, 2 };
    }
}
