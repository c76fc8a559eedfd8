using UnityEngine;

/// <summary>
/// Per-card data; nowcoolDown counts down in seconds toward zero, and coolDown is its full length
/// used for the bar ratio.
/// </summary>
public class Cardproperties : MonoBehaviour
{
    public int plantId;
    public int cost;
    public float coolDown;
    public float nowcoolDown;
    public int xifenID;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
