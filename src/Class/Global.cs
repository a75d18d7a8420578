using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Survives scene loads; other scripts look it up by the object name "Global".
/// </summary>
public class Global : MonoBehaviour
{
    public bool backwarding;
    public int min;
    public int sec;
    // Start is called before the first frame update
    void Start()
    {
        //不要刪除Global
        DontDestroyOnLoad(this.gameObject);

        //初始運行遊戲就換場景
        SceneManager.LoadScene("SampleScene");
    }

    // Update is called once per frame
    void Update()
    {
        // Space toggles rewind; Wolf and HG also set this flag.
        if(Input.GetKeyDown(KeyCode.Space))
        {
            if(backwarding)
            {
                backwarding = false;
            }
            else
            {
                backwarding = true;
            }
        }
        if(Input.GetKeyDown(KeyCode.Escape))
        {
           Application.Quit();
        }
    }
}
