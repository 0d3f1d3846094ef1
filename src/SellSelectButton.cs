/*
 * Inventory slot button in the sell panel. It keeps the item it shows so OnTouchItemButton can
 * read it.
 */
using UnityEngine;
using UnityEngine.UI;

public class SellSelectButton : MonoBehaviour
{
    public Image image;
    public ItemName itemName;

    public void SetSelectButton(ItemName name, Sprite sprite)
    {
        this.itemName = name;
        image.sprite = sprite;
    }
}
