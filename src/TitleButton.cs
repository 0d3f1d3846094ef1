/*
 * Public handlers that either quit the application or load GameScene by name, replacing the
 * current scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class TitleButton : MonoBehaviour 
{
    public void OnClickExit()
    {
        Application.Quit();     
    }

    public void OnclickStart()
    {
        SceneManager.LoadScene("GameScene");
    }


}
