/*
 * Keeps the field stocked with collectible items. On start it fills the field up to
 * CDefine.FieldItemMaxCount. After that, each frame adds one more item whenever fewer items are in
 * use and the scaled time gathered since the last drop reaches zenTime. Each item comes from the
 * pool, is reset with a random type and the matching sprite, and is placed on a random grid cell.
 * The cell must lie outside the building zones, hold no other item and be at least two units from
 * the player. ItemObject hands itself back through ReturnToPool once collected.
 */
using System.Collections.Generic;
using UnityEngine;

public class ItemManager : MonoBehaviour
{
    public ItemPool itemPool;
    public UIManager uiManager;

    public GameObject itemObject;
    public GameObject objectParent;
    
    public GameObject mousePosObject;
    public PlayerController player;

    public List<ZenLimitZone> buildingLimitZoneList = new List<ZenLimitZone>();
    public List<Sprite> itemSpriteList = new List<Sprite>();

    private Vector3 mousePos;
    private float dt = 0;
    /// <summary>
    /// Seconds of scaled time that must gather between refill drops.
    /// </summary>
    private float zenTime = 1f;
    
    void Start()
    {
        // The pool must exist before SpreadForFirstStart, since every drop goes through itemPool.
        itemPool = new ItemPool(itemObject, objectParent);
        SpreadForFirstStart();
    }

    private void Update()
    {
        mousePos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        // Snaps the cursor marker to the centre of the grid cell under the mouse, e.g. x 3.7 gives
        // 3.5 and x -0.2 gives -1 + 0.5 = -0.5.
        mousePosObject.transform.position = new Vector3(Mathf.FloorToInt(mousePos.x) + 0.5f, Mathf.FloorToInt(mousePos.y) + 0.5f);

        if(itemPool.GetUsedItemList.Count < CDefine.FieldItemMaxCount)
        {
            // The timer only advances while the field is below its cap and is not reset when the
            // cap is reached, so it resumes from its old value once an item is collected.
            dt += TimeController.Instance.DeltaTime;
            if(zenTime <= dt)
            {
                DropRandomItem();
                dt = 0f;
            }
        }
    }

    private void SpreadForFirstStart()
    {
        for(int i = 0; i < CDefine.FieldItemMaxCount; i++)
        {
            DropRandomItem();
        }
    }

    private void DropRandomItem()
    {
        var item = GetItem(GetRandomFieldItem());
        item.transform.position = GetItemPositionForRandom();
    }

    private void DropItemAtRandomPosition(ItemName name)
    {
        var item = GetItem(name);
        item.transform.position = GetItemPositionForRandom();
    }

    private ItemName GetRandomFieldItem()
    {
        // The int overload excludes its maximum, so 201..999 of 0..999 picks junk (about 80%).
        // Then 6..9 of 0..9 gives paper, 4 in 10.
        if (Random.Range(0, 1000) > 200)    // 종이 또는 캔
        {
            if (Random.Range(0, 10) > 5)
                return ItemName.PAPER;
            return ItemName.CAN;
        }

        // 볼트 또는 기어
        var rand = Random.Range(0, 200);
        if (rand > 100)
            return ItemName.BOLT;
        return ItemName.GEAR;
    }

    #region POOLING
    public ItemObject GetItem(ItemName name)
    {
        var item = itemPool.GetItem();
        InitItemForUse(item, name);
        return item;
    }

    public void ReturnToPool(ItemObject item)
    {
        // Only clears the flag and hides the object; its position is kept until the next drop sets
        // a new one.
        item.isUsed = false;
        item.gameObject.SetActive(false);
    }

    private void InitItemForUse(ItemObject item, ItemName name)
    {
        item.gameObject.SetActive(true);
        item.isUsed = true;
        item.boxCollider.enabled = true;
        // Each dropped item is a stack of one.
        item.InitItemObject(ItemData.GetItemData(name), 1);
        item.itemManager = this;

        SetSprite(item);
    }
    #endregion

    private void SetSprite(ItemObject item)
    {
        // The sprite list is indexed by the ItemName ordinal, so its order must match the enum.
        item.spriteRenderer.sprite = itemSpriteList[(int)item.itemData.name];
    }

    private Vector3 GetItemPositionForRandom()
    {
        var randPos = Vector3.zero;

        // Keeps drawing cells until one passes the building, overlap and player-distance checks.
        while(true)
        {
            // Int Random.Range gives -40..39, so cell centres run from -39.5 to 39.5 on each axis.
            randPos = new Vector3(Mathf.FloorToInt(UnityEngine.Random.Range(-40, 40)) + 0.5f, Mathf.FloorToInt(UnityEngine.Random.Range(-40, 40)) + 0.5f);
            if (IsInnerLimit(randPos))
                continue;
            if (IsAlreadyItemInPosition(randPos))
                continue;
            if (IsNearToPlayer(randPos))
                continue;
            return randPos;
        }
    }

    /// <summary>
    /// 건물 위치 검사용
    /// </summary>
    private bool IsInnerLimit(Vector3 pos)
    {
        foreach(var zone in buildingLimitZoneList)
        {
            if (zone.IsInnerLimit(pos))
                return true;
        }
        return false;
    }

    /// <summary>
    /// 중첩 검사용
    /// </summary>
    private bool IsAlreadyItemInPosition(Vector3 pos)
    {
        var list = itemPool.GetUsedItemList;

        foreach(var item in list)
        {
            // Exact Vector3 equality works here because every placed item sits on a .5 grid centre
            // with z = 0.
            if (item.transform.position.Equals(pos))
                return true;
        }

        return false;
    }

    private bool IsNearToPlayer(Vector3 pos)
    {
        // Rejects cells closer than 2 units to the player.
        return Mathf.Abs(Vector3.Distance(pos, player.transform.position)) < 2f;
    }
}
