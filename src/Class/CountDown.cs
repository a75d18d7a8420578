/*
 * Counts elapsed play time upward as minutes and seconds and shows it in this object's text. The
 * best time kept on the persistent Global object is shown in the first child's text. Update
 * advances the count every frame. recordHighest is invoked from outside before a scene reload and
 * copies the current time into Global only when it is longer. Because Global survives scene loads,
 * the best time carries over between rounds.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using TMPro;

public class CountDown : MonoBehaviour
{
    public Global global;
    public float timer;
    public int second;
    public int min;
    public int highestMin;
    public int highestSec;
    // Start is called before the first frame update
    void Start()
    {
        global = GameObject.Find("Global").GetComponent<Global>();
        highestMin = global.min;
        highestSec = global.sec;
        // The four branches pad each part with a leading zero below 10, so 3 minutes 7 seconds
        // shows "Highest: 03 : 07".
        if(highestMin >= 10)
        {
            if(highestSec >= 10)
            {
                transform.GetChild(0).GetComponent<TextMeshProUGUI>().text = string.Format("Highest: {0} : {1}",highestMin, highestSec);
            }
            else
            {
                transform.GetChild(0).GetComponent<TextMeshProUGUI>().text = string.Format("Highest: {0} : 0{1}",highestMin, highestSec);
            }
        }
        else
        {
            if(highestSec >= 10)
            {
                transform.GetChild(0).GetComponent<TextMeshProUGUI>().text = string.Format("Highest: 0{0} : {1}",highestMin, highestSec);
            }
            else
            {
                transform.GetChild(0).GetComponent<TextMeshProUGUI>().text = string.Format("Highest: 0{0} : 0{1}",highestMin, highestSec);
            }
        }
    }
    public void recordHighest()
    {
        // Compares totals in seconds, so 1:05 (65) beats 0:59 (59). A tie leaves the stored record
        // unchanged.
        if(min * 60 + second > global.min * 60 + global.sec)
        {
            global.min = min;
            global.sec = second;
        }
    }
    // Update is called once per frame
    void Update()
    {
        timer += Time.deltaTime;
        // The seconds shown are the truncated timer, so 59.9 still shows 59.
        second = (int)timer;
        // On reaching 60, the timer restarts from zero and a minute is added. Any fraction past 60
        // is dropped.
        if(second >= 60)
        {
            timer = 0;
            second = 0;
            min +=1;
        }
        // The same zero-padding as the best-time text, so 12 minutes 4 seconds shows "12 : 04".
        if(min >= 10)
        {
            if(second >= 10)
            {
                GetComponent<TextMeshProUGUI>().text = string.Format("{0} : {1}",min, second);
            }
            else
            {
                GetComponent<TextMeshProUGUI>().text = string.Format("{0} : 0{1}",min, second);
            }
        }
        else
        {
            if(second >= 10)
            {
                GetComponent<TextMeshProUGUI>().text = string.Format("0{0} : {1}",min, second);
            }
            else
            {
                GetComponent<TextMeshProUGUI>().text = string.Format("0{0} : 0{1}",min, second);
            }
        }
    }
}
