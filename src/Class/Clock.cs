/*
 * Spins two clock-hand sprites every frame. The spin direction and the sorting layer both follow
 * the shared rewind flag on the Global object.
 */
using UnityEngine;

public class Clock : MonoBehaviour
{
    public Global global;
    public Transform Cmin;
    public Transform Csec;
    void Start()
    {
        global = GameObject.Find("Global").GetComponent<Global>();
    }

    // Update is called once per frame
    void Update()
    {
        // During rewind, both hands are drawn on the Clock layer and turn counterclockwise.
        // Otherwise they sit on the Ground layer and turn clockwise.
        if(global.backwarding)
        {
            Csec.GetComponent<SpriteRenderer>().sortingLayerName = "Clock";
            Cmin.GetComponent<SpriteRenderer>().sortingLayerName = "Clock";
            // Degrees per frame are 360 * deltaTime / period, so the Csec hand turns once every 5
            // seconds and Cmin once every 30. At deltaTime 0.02 that is 1.44 and 0.24 degrees.
            Csec.Rotate(Vector3.forward, 360/(5/Time.deltaTime));
            Cmin.Rotate(Vector3.forward, 360/(30/Time.deltaTime));
        }
        else
        {
            Csec.GetComponent<SpriteRenderer>().sortingLayerName = "Ground";
            Cmin.GetComponent<SpriteRenderer>().sortingLayerName = "Ground";
            Csec.Rotate(Vector3.forward, -360/(5/Time.deltaTime));
            Cmin.Rotate(Vector3.forward, -360/(30/Time.deltaTime));
        }
    }
}
