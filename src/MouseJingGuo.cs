using UnityEngine;
using UnityEngine.EventSystems;
public class MouseJingGuo : MonoBehaviour

{

    private void OnMouseEnter()
    {

        // Needs an AudioSource on this object; plays each time the pointer enters the collider.
        GetComponent<AudioSource>().Play();

    }

    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
}
