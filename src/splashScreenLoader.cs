/*
 * Hides the cursor and loads the "intro" scene six seconds after start.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class splashScreenLoader : MonoBehaviour 
{
    void Start()
    {
        Invoke("OpenScene", 6f);
        CursorManager.Instance.visible = false;
    }

    void OpenScene()
    {
        SceneManager.LoadScene("intro");
    }  
}
