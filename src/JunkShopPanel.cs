/*
 * Sell screen for the junk shop. Init hides the selection, zeroes the count and price, clears the
 * target and shows one button per inventory key. Touching a button selects that item and sets the
 * count to 1 if any are held. Plus, max and minus then keep the count between 1 and the amount
 * held, and CalcPrice shows count times the item's sellPrice. Selling credits that cash, removes
 * the items and calls Init again, so the buttons reflect the new inventory.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class JunkShopPanel : MonoBehaviour
{
    public List<SellSelectButton> inventoryItemList = new List<SellSelectButton>();

    public ItemManager itemManager;
    public PlayerController player;
    public Image sellItemImage;
    public Text sellItemCountText;
    public Text sellItemPriceText;

    public ItemName targetItemName;
    int _sellCount = 0;

    public void Init()
    {
        sellItemImage.gameObject.SetActive(false);
        sellItemCountText.text = "0";
        sellItemPriceText.text = "0";
        _sellCount = 0;
        targetItemName = ItemName.NONE;
        ShowInventory(player.inventory.ItemStorage);
    }

    public void ShowInventory(Dictionary<ItemName, int> inventory)
    {
        for (int i = 0; i < inventoryItemList.Count; i++)
        {
            inventoryItemList[i].gameObject.SetActive(false);
        }

        // With an empty inventory, every button stays hidden.
        if (inventory.Count == 0)
            return;

        var index = 0;
        // Buttons are filled in the dictionary's key order, so the list needs at least as many
        // buttons as there are distinct held items.
        foreach (var key in inventory.Keys)
        {
            inventoryItemList[index].gameObject.SetActive(true);
            inventoryItemList[index].SetSelectButton(key, itemManager.itemSpriteList[(int)key]);
            index++;
        }
    }

    public void OnTouchItemButton(SellSelectButton button)
    {
        _sellCount = 0;
        targetItemName = button.itemName;
        sellItemImage.gameObject.SetActive(true);
        sellItemImage.sprite = itemManager.itemSpriteList[(int)button.itemName];
        SoundController.Instance.PlayEffectSound("Sounds/click");

        // The Dictionary indexer throws if the selected item is not a key in the inventory.
        var count = player.inventory.ItemStorage[targetItemName];
        // When none are held the count stays 0 and the count text is not rewritten.
        if(count > _sellCount)
        {
            _sellCount = 1;
            sellItemCountText.text = _sellCount.ToString();
        }

        CalcPrice();
    }

    public void OnTouchPlusButton()
    {
        if (targetItemName == ItemName.NONE)
            return;

        var count = player.inventory.ItemStorage[targetItemName];
        if (count > _sellCount)
        {
            _sellCount++;
            sellItemCountText.text = _sellCount.ToString();
            SoundController.Instance.PlayEffectSound("Sounds/click");
        }
        CalcPrice();
    }

    public void OnTouchMaxButton()
    {
        if (targetItemName == ItemName.NONE)
            return;

        var count = player.inventory.ItemStorage[targetItemName];
        if (count > _sellCount)
        {
            // Jumps straight to the held amount, e.g. holding 7 with 2 chosen gives 7.
            _sellCount = count;
            sellItemCountText.text = _sellCount.ToString();
            SoundController.Instance.PlayEffectSound("Sounds/click");
        }
        CalcPrice();
    }

    public void OnTouchMinusButton()
    {
        // Never goes below 1. With nothing selected the count is 0, so this does nothing.
        if(_sellCount > 1)
        {
            _sellCount--;
            sellItemCountText.text = _sellCount.ToString();
            SoundController.Instance.PlayEffectSound("Sounds/click");
        }
        CalcPrice();
    }

    public void OnTouchSellButton()
    {
        if (targetItemName == ItemName.NONE)
            return;

        var sellPrice = ItemData.GetItemData(targetItemName).sellPrice;

        // The cash credited is count times unit price, e.g. 3 items at 20 each adds 60.
        player.AddCash(_sellCount * sellPrice);
        player.inventory.RemoveItem(targetItemName, _sellCount);
        SoundController.Instance.PlayEffectSound("Sounds/cash_register");
        Init();
    }

    public void OnTouchCloseButton()
    {
        SoundController.Instance.PlayEffectSound("Sounds/click");
        gameObject.SetActive(false);
    }

    private void CalcPrice()
    {
        if (targetItemName == ItemName.NONE)
            return;

        var sellPrice = ItemData.GetItemData(targetItemName).sellPrice;
        // Example: sellPrice 15 with 4 chosen shows 60.
        var totalPrice = sellPrice * _sellCount;

        sellItemPriceText.text = totalPrice.ToString();
    }
}
