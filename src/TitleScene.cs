/*
 * Creates the scene changer, sound and resource singletons, then plays a click effect whose
 * callback either changes to GameScene or quits.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class TitleScene : MonoBehaviour 
{
    public void Awake()
    {
        // Created in Awake, before any touch handler reads their Instance.
        CSingleton<SceneChanger>.Create();
        CSingleton<SoundController>.Create();
        CSingleton<ResourceController>.Create();
    }

    public void OnTouchGameStartButton()
    {
        CSingleton<SoundController>.Instance.PlayEffectWithCallback("Sounds/click", () =>
        {
            CSingleton<SceneChanger>.Instance.ChangeScene(SceneIndex.GameScene, LoadSceneMode.Single);
        });
    }

    public void OnTouchExitButton()
    {
        CSingleton<SoundController>.Instance.PlayEffectWithCallback("Sounds/click", () =>
        {
            Application.Quit();
        });
    }
}
