/*
 * Wraps Unity's SceneManager in a singleton that loads, unloads or reloads scenes asynchronously,
 * casting each SceneIndex value to a build index.
 */
using UnityEngine.SceneManagement;

public class SceneChanger : CSingleton<SceneChanger>
{
    public void ChangeScene(SceneIndex sceneIndex, LoadSceneMode loadSceneMode = LoadSceneMode.Single)
    {
        SceneManager.LoadSceneAsync((int)sceneIndex, loadSceneMode);
    }

    public void RemoveScene(SceneIndex sceneIndex)
    {
        SceneManager.UnloadSceneAsync((int)sceneIndex);
    }

    public void ReLoadScene(LoadSceneMode loadSceneMode = LoadSceneMode.Single)
    {
        // Reloads by the active scene's build index; default Single mode unloads all other scenes.
        SceneManager.LoadSceneAsync(SceneManager.GetActiveScene().buildIndex, loadSceneMode);
    }
}
