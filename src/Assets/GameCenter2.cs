using UnityEngine;
using UnityEngine.SceneManagement;

public class GameCenter2 : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    /// <summary>
    /// Restart reloads Lvl2, and back returns to Lvl1. Both names must be scenes in the build.
    /// </summary>
    public void btnRestart()
    {
        SceneManager.LoadScene("Lvl2");
    }
    public void btnBack()
    {
        SceneManager.LoadScene("Lvl1");
    }
}
