/*
 * Redraws the HUD. Every inventory pocket is cleared, then filled in the dictionary's key order
 * with each item's data and held count. ShowCash writes the cash amount as plain text.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UIManager : MonoBehaviour
{
    public List<InventoryPocket> inventoryPocketList = new List<InventoryPocket>();
    public List<Sprite> itemSpriteList = new List<Sprite>();

    public PlayerController player;
    public Text cashText;

    public void ShowInventory(Dictionary<ItemName, int> inventory)
    {
        for(int i = 0; i < inventoryPocketList.Count; i++)
        {
            inventoryPocketList[i].ClearPocket();
        }

        if (inventory.Count == 0)
            return;

        var index = 0;
        // Needs at least as many pockets as there are distinct held items.
        foreach(var key in inventory.Keys)
        {
            inventoryPocketList[index].SetItem(ItemData.GetItemData(key), inventory[key]);
            index++;
        }
    }

    public void ShowCash(int cash)
    {
        cashText.text = cash.ToString();
    }
}
