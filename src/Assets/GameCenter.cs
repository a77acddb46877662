using UnityEngine;
using UnityEngine.SceneManagement;

public class GameCenter : MonoBehaviour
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
    /// Button handlers. The scene names must match scenes added to the build.
    /// </summary>
    public void btnRestart()
    {
        SceneManager.LoadScene("Lvl1");
    }
    public void btnNextlvl()
    {
        SceneManager.LoadScene("Lvl2");
    }
}
