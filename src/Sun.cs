/*
 * Flies a collected sun from where it spawned to a fixed spot in about 0.39 seconds. It then
 * credits sunNumber to the First component on the object named Main Camera, plays the Sun
 * animation and destroys itself 1.205 seconds later.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Sun : MonoBehaviour
{
    private Vector3 targetPosition = new Vector3(-4.92f, 4.17f, 0f); // 目标位置
    private GameObject kami;
    First main;
    private float startTime; // 移动开始时间
    private Vector3 startPosition; // 起始位置
    private float journeyLength; // 移动距离
    public int sunNumber = new int();
    // Start is called before the first frame update
    void Start()
    {
        startTime = Time.time; // 记录移动开始时间
        startPosition = transform.position; // 记录起始位置
        journeyLength = Vector3.Distance(startPosition, targetPosition); // 计算移动距离
        kami = GameObject.Find("Main Camera");
        main = kami.GetComponent<First>();
    }

    // Update is called once per frame
    void Update()
    {
        // Fraction of the flight completed: 0.2 s after Start gives about 0.51, and from about
        // 0.389 s on the value reaches 1.
        float elapsed = (Time.time - startTime) / 0.38888833f; // 计算已经过去的时间比例
        if (elapsed < 1.0f) // 判断是否还在移动范围内
        {
            // 根据比例计算当前位置
            transform.position = Vector3.Lerp(startPosition, targetPosition, elapsed);
        }
        else
        {
            transform.position = targetPosition; // 将太阳精灵移动到目标位置
            // Disabling the component stops Update, so the sun is credited only once; the Wait
            // coroutine keeps running on a disabled component.
            enabled = false; // 禁用脚本
            gameObject.GetComponent<Animator>().Play("Sun");
            StartCoroutine(Wait());
            main.Sun = main.Sun + sunNumber;
        }
    }
    IEnumerator Wait()
    {
        yield return new WaitForSeconds(1.205f);
        Destroy(gameObject);
    }
}
