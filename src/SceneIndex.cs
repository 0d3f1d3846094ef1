/*
 * Scenes the game can switch between; the repair panel requests ClearScene.
 */
using UnityEngine;

public enum SceneIndex
{
    TitleScene,
    GameScene,
    ClearScene,
    None
}
