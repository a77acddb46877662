using UnityEngine;
using UnityEngine.SceneManagement;

public class hamin : MonoBehaviour
{
    float timer;
    int seconds=0;
    float limit = 1f;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // Counts whole seconds and loads Lvl1 at 12. Dropped overshoot makes it slightly over 12
        // s.
        timer += Time.deltaTime;
        if(timer >= limit)
        {
            timer = 0;
            seconds++;
        }
        if(seconds == 12)
        {
            SceneManager.LoadScene("Lvl1");
        }
    }
}
