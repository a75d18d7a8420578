using UnityEngine;

public class CameraTracing : MonoBehaviour
{
    public Transform target;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // Z stays at -10 so the camera sits in front of the 2D scene.
        transform.position = new Vector3(target.position.x, target.position.y, -10);
    }
}
