using UnityEngine;

public class fanye : MonoBehaviour
{
    public GameObject mine;
    public GameObject click;

    /// <summary>
    /// Clicking swaps pages: shows click and hides this button's own object.
    /// </summary>
    private void OnMouseDown()
    {
        click.SetActive(true);
        mine.SetActive(false);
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
