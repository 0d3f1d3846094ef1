/*
 * Quits the application from one public method that takes no arguments.
 */
using UnityEngine;

public class ClearScene : MonoBehaviour 
{
    public void OnTouchExitButton()
    {
        Application.Quit();
    }
}   
