/*
 * An enemy that chases a target and can replay its own path backwards. While the shared rewind
 * flag is off, each physics step aims its right axis at the target, appends its pose to two
 * history lists, then moves forward. While the flag is on, it stops and pops one recorded pose per
 * step until only one remains, then clears the flag itself. Touching the object named Sheep saves
 * the best time through CountDown and reloads the scene.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class Wolf : MonoBehaviour
{
    public Global global;
    public Vector2 startPos;
    public Quaternion startAngle;
    public CountDown countDown;
    public List<Vector2> recordPos;
    public List<Quaternion> recordAngle;
    public Rigidbody2D rigid;
    public float speed;
    public Transform target;
    public float AngleInDegrees;
    public int size;
    // Start is called before the first frame update
    void Start()
    {
        global = GameObject.Find("Global").GetComponent<Global>();
        recordPos = new List<Vector2>();
        recordAngle = new List<Quaternion>();
        rigid = GetComponent<Rigidbody2D>();
        startPos = transform.position;
        startAngle = transform.rotation;
        // The start pose is the first entry and is never popped, so a rewind always ends at or
        // after the start.
        recordPos.Add(startPos);
        recordAngle.Add(startAngle);
    }

    // Update is called once per frame
    void Update()
    {
    }

    void FixedUpdate()
    {
        if(!global.backwarding)
        {
            //尋找目標
            transform.right = target.position - transform.position;

            //紀錄行走路徑
            recordPos.Add(transform.position);
            // The pose is recorded before the velocity is set, so each entry is where the wolf
            // stood at the start of that step.
            recordAngle.Add(transform.rotation);

            //向前移動
            rigid.velocity = transform.right * speed;
        }
        else
        {
            // Zeroed so the body moves only by the direct pose writes below.
            rigid.velocity = Vector2.zero;

            //Rewind
            //移除Pos表格最後一格，並將此位子設定為狼僕人座標
            if(recordPos.Count > 1)
            {
                // One entry is consumed per step. With 3 entries, two steps pop, and the third
                // step finds one left and clears the flag.
                transform.position = recordPos[recordPos.Count - 1];
                recordPos.RemoveAt(recordPos.Count - 1);
            }
            else
            {
                //關閉Rewind
                global.backwarding = false;
            }
            //移除Angle表格最後一格，並將此角度設定為狼僕人角度
            if(recordAngle.Count > 1)
            {
                transform.rotation = recordAngle[recordAngle.Count - 1];
                recordAngle.RemoveAt(recordAngle.Count - 1);
            }
            else
            {
                //關閉Rewind
                global.backwarding = false;
            }
        }
    }
    //碰撞到牧羊人
    void OnCollisionEnter2D(Collision2D collision)
    {
        if(collision.transform.name == "Sheep")
        {
            // Recorded before the load, because the load replaces this scene's CountDown while
            // Global persists.
            countDown.recordHighest();//記錄最高分
            SceneManager.LoadScene("SampleScene");//換場
        }
    }

}
