using UnityEngine;
public class bociText : MonoBehaviour
{
    public TMPro.TMP_Text text;
    // Start is called before the first frame update
    void Start()
    {
       
    }

    // Update is called once per frame
    void Update()
    {
        GameObject mainCamera = GameObject.Find("Main Camera");

        // Rebuilt every frame, so the label shows wave count over the length of
        // First.zombieChuguai without any change events.
        text.text = mainCamera.GetComponent<First>().wellen.ToString() + "/" + First.zombieChuguai.Length.ToString();
    }
}
