/*
 * A pickup that, when the object named Sheep enters its trigger, turns on the shared rewind flag
 * and jumps to a random spot. It also jumps away on touching anything tagged Obstacle.
 */
using UnityEngine;

public class HG : MonoBehaviour
{
    public Global global;
    // Start is called before the first frame update
    void Start()
    {
        global = GameObject.Find("Global").GetComponent<Global>();
    }
    void teleport()
    {
        // The integer overload of Random.Range excludes its upper bound, so y falls in -9..32 and
        // x in -6..64.
        int ry = Random.Range(-9,33);
        int rx = Random.Range(-6,65);
        
        transform.position = new Vector2(rx, ry);
    }
    void OnTriggerEnter2D(Collider2D collision)
    {
        if(collision.name == "Sheep")
        {
            global.backwarding = true;
            teleport();
        }
    }
    void OnCollisionEnter2D(Collision2D collision)
    {
        if(collision.transform.tag == "Obstacle")
        {
            teleport();
        }
    }
}
