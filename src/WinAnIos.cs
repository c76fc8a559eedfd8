/*
 * On a Windows standalone player, shows win1 to win4 and hides a1 to a3 when the scene starts. On
 * any other platform, including the Editor, these objects keep their scene state.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using DG.Tweening;
using TMPro;
using UnityEngine.UI;

public class WinAnIos : MonoBehaviour
{
    public GameObject win1;
    public GameObject win2;
    public GameObject win3;
    public GameObject win4;
    public GameObject test;
    public GameObject a1;
    public GameObject a2;
    public GameObject a3;
    // Start is called before the first frame update
    void Start()
    {
        if (Application.platform == RuntimePlatform.WindowsPlayer)
        {
            win1.SetActive(true);
            win2.SetActive(true);
            win3.SetActive(true);
            win4.SetActive(true);
            a1.SetActive(false);
            a2.SetActive(false);
            a3.SetActive(false);
        }
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
