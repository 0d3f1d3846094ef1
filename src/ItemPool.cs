/*
 * Pool of item instances copied from a prototype under a shared parent. An instance counts as free
 * while its isUsed flag is false, and ItemManager sets and clears that flag.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class ItemPool
{
    [SerializeField] private GameObject _itemObject;
    [SerializeField] private GameObject _objectParent;
    [SerializeField] private List<ItemObject> _itemObjectList = new List<ItemObject>();

    public ItemPool(GameObject itemObject, GameObject objectParent)
    {
        _itemObject = itemObject;
        _objectParent = objectParent;
    }

    public ItemObject GetItem()
    {
        var item = GetUnusingItem();
        if (item == null)
            item = CreateNewItem();
        return item;
    }

    public int GetItemCount()
    {
        return _itemObjectList.Count;
    }

    public List<ItemObject> GetUsedItemList
    {
        get
        {
            // Builds a fresh filtered list on every call, so callers get a snapshot rather than
            // the pool's own list.
            return _itemObjectList.FindAll(_ => _.isUsed == true);
        }
    }

    private ItemObject GetUnusingItem()
    {
        // Returns the first free instance in list order, or null when none is free.
        return _itemObjectList.Find(_ => _.isUsed == false);
    }

    private ItemObject CreateNewItem()
    {
        // When nothing is free, it creates ten copies and returns the first. The other nine stay
        // in the list for later GetItem calls.
        var item = Function.CreateCopiedGameObject<ItemObject>("Item", _itemObject, _objectParent);
        _itemObjectList.Add(item);
        for(int i = 0; i < 9; i++)
        {
            _itemObjectList.Add(Function.CreateCopiedGameObject<ItemObject>("Item", _itemObject, _objectParent));
        }
        return item;
    }
}
