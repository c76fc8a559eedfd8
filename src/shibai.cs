using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using TMPro;
using UnityEngine.UI;
using UnityEngine.Audio;

/// <summary>
/// Watches every zombie each frame and ends the round as soon as one that is not playing a fake
/// death passes the house line.
/// </summary>
public class shibai : MonoBehaviour
{
    public GameObject g0;
    public GameObject g1;
    public GameObject g2;
    // Start is called before the first frame update
    void Start()
    {
        
    }
    IEnumerator Pause(){
        
        // The short real-time wait lets the defeat panel show for a frame before time is frozen.
        yield return new WaitForSeconds(0.02f);
        Time.timeScale = 0;
    }
    // Update is called once per frame
    void Update()
    {
        GameObject[] zombie = (GameObject.FindGameObjectsWithTag("Zombie"));
        for (int i = 0; i < zombie.Length; i++)
        {
            Zombie zombieScript = zombie[i].GetComponent<Zombie>();
            // The first qualifying zombie sets gameState 1, so the defeat starts once and no new
            // coroutine starts while time stays frozen.
            if (zombie[i].transform.position.x < -5.8 && zombieScript.falseDie == false && First.gameState != 1)
            {
                g0.SetActive(true);
                g1.SetActive(false);
                g2.SetActive(false);
                First.gameState=1;
                StartCoroutine(Pause());
            }
        }
    }
}
