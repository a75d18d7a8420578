using UnityEngine;

public class DebugText : MonoBehaviour
{
    public Sheep sheep;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // Shows the sheep's latest horizontal input, refreshed every frame.
        GetComponent<TMPro.TextMeshProUGUI>().text = string.Format("Debug: Steering -> {0}", sheep.steeringSpeed);
    }
}
