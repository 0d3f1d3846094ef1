/*
 * Repair screen for the ship. Each gear or bolt button moves one piece from the inventory into the
 * repair until 15 of that part are deposited. The count text stays red while it is below 15.
 * Repair needs 15 gears, 15 bolts and at least 5000 cash. It plays the repair sound and, in that
 * sound's callback, closes this panel and shows the clear panel. GotoNextScene loads ClearScene as
 * a single scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class SpaceShipPanel : MonoBehaviour
{
    public Text needGearCountText;
    public Text needBoltCountText;
    public PlayerController player;
    public GameObject ClearPanel;

    /// <summary>
    /// Deposited counts live on this component, so closing and reopening the panel keeps them.
    /// </summary>
    private int currentGearCount = 0;
    private int currentBoltCount = 0;

    public void OnTouchAddItemGearButton()
    {
        if (currentGearCount < 15)
        {
            // The count rises only when the inventory confirms it removed a gear.
            if (player.inventory.RemoveItem(ItemName.GEAR, 1))
            {
                if (currentGearCount < 15)
                {
                    currentGearCount++;
                    SoundController.Instance.PlayEffectSound("Sounds/click");
                }

                if (currentGearCount < 15)
                {
                    // Example: at 14 this shows "( 14 / 15 )" with the number in red; at 15 the
                    // number is plain.
                    needGearCountText.text = string.Format("( <color=#ff0000>{0}</color> / 15 )", currentGearCount);
                }
                else
                {
                    needGearCountText.text = string.Format("( {0} / 15 )", currentGearCount);
                }
            }
        }
    }

    public void OnTouchAddItemBoltButton()
    {
        if (currentBoltCount < 15)
        {
            // The count rises only when the inventory confirms it removed a bolt.
            if (player.inventory.RemoveItem(ItemName.BOLT, 1))
            {
                if (currentBoltCount < 15)
                {
                    currentBoltCount++;
                    SoundController.Instance.PlayEffectSound("Sounds/click");
                }

                if (currentBoltCount < 15)
                {
                    needBoltCountText.text = string.Format("( <color=#ff0000>{0}</color> / 15 )", currentBoltCount);
                }
                else
                {
                    needBoltCountText.text = string.Format("( {0} / 15 )", currentBoltCount);
                }
            }
        }
    }

    public void OnTouchRepairButton()
    {
        // The cash is only checked here and not deducted.
        if (player.cash >= 5000 && currentGearCount == 15 && currentBoltCount == 15)
        {
            SoundController.Instance.PlayEffectWithCallback("Sounds/repair_metal", () =>
            {
                gameObject.SetActive(false);
                ClearPanel.SetActive(true);
            });
        }
    }

    public void GotoNextScene()
    {
        SceneChanger.Instance.ChangeScene(SceneIndex.ClearScene, LoadSceneMode.Single);
    }

    public void OnTouchExitButton()
    {
        SoundController.Instance.PlayEffectSound("Sounds/click");
        gameObject.SetActive(false);
    }
}
