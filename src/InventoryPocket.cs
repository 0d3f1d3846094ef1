using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One inventory slot's UI, shown either as empty or as holding one item.
/// </summary>
public class InventoryPocket : MonoBehaviour
{

    public UIManager uiManager; // UIManager를 연결시킴
    public Text itemNameText; // 아이템 이름을 보여줄 텍스트
    public Text itemCountText; // 아이템 개수를 보여줄 텍스트
    public GameObject itemNameBackgroundImage; // 아이템 이름 텍스트 배경 이미지
    public GameObject itemCountBackgroundImage; // 아이템 개수 텍스트 배경 이미지
    public Image itemImage; // 아이템 이미지
    public GameObject itemExistBackgroundImage; // 아이템이 있을 때 보여줄 배경 이미지
    public GameObject itemNotExistBackgroundImage; // 아이템이 없을 때 보여줄 배경 이미지

    // 아이템이 없을 때 배경 이미지만 보여줌
    public void ClearPocket()
    {
        itemNameText.text = ""; 
        itemCountText.text = "";
        itemImage.gameObject.SetActive(false);
        itemExistBackgroundImage.SetActive(false);
        itemNotExistBackgroundImage.SetActive(true);
        itemCountBackgroundImage.SetActive(false);
    }

    // 아이템이 있을 때 해당 정보를 보여줌
    public void SetItem(ItemData item, int count)
    {
        itemNameText.text = item.nameKR;
        itemCountText.text = count.ToString();
        itemImage.gameObject.SetActive(true);
        // The sprite list is indexed by ItemName's integer value, so its order must match the
        // enum's order.
        itemImage.sprite = uiManager.itemSpriteList[(int)item.name];
        itemExistBackgroundImage.SetActive(true);
        itemNotExistBackgroundImage.SetActive(false);
        itemCountBackgroundImage.SetActive(true);
    }
}
