/*
 * Player movement. Update reads the input axes and turns the body. FixedUpdate sets the
 * Rigidbody2D velocity along the local right axis. While the rewind flag is on, both steering and
 * speed are reduced.
 */
using UnityEngine;

public class Sheep : MonoBehaviour
{
    public Global global;
    public Rigidbody2D rigid;
    public float speed;
    public float vel;
    public float steeringSpeed;
    // Start is called before the first frame update
    void Start()
    {
        global = GameObject.Find("Global").GetComponent<Global>();
        rigid = GetComponent<Rigidbody2D>();
    }

    // Update is called once per frame
    void Update()
    {
        //前進後退速度限制
        vel = Input.GetAxis("Vertical");
        // Reverse input is clamped to -0.3, so backing up reaches at most 30% of full forward
        // speed.
        if(vel < -0.3f)
        {
            vel = -0.3f;
        }

        //左右轉向速度
        steeringSpeed = Input.GetAxis("Horizontal");
        // Input within ±0.1 is ignored as a dead zone. Otherwise the turn is the axis value in
        // degrees per frame, five times larger outside rewind. It is negated so that positive
        // input turns clockwise.
        if(steeringSpeed > 0.1f || steeringSpeed < -0.1f)
        {
            if(global.backwarding)
            {
                transform.Rotate(0, 0, -steeringSpeed);
            }
            else
            {
                transform.Rotate(0, 0, -steeringSpeed * 5);
            }
        }
    }

    void FixedUpdate()
    {
        //後退減少速度
        if(global.backwarding)
        {
            // Quarter speed during rewind; for example, speed 8 with full forward input gives 2
            // units per second.
            rigid.velocity = transform.right * speed * vel * 0.25f;
        }
        else
        {
            rigid.velocity = transform.right * speed * vel;
        }
    }
}
