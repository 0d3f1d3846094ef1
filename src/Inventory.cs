/*
 * Holds item counts keyed by item name, capped per item and in distinct entries by CDefine limits,
 * and asks the owning player to refresh the UI after every successful change.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class Inventory
{
    /// <summary>
    /// This must be assigned before any add or remove call, since each success calls back into it.
    /// </summary>
    public PlayerController player;

    public Dictionary<ItemName, int> ItemStorage { get; private set; }

    public Inventory()
    {
        ItemStorage = new Dictionary<ItemName, int>();
    }

    public bool AddItem(ItemName name, int count)
    {
        if (ItemStorage.ContainsKey(name))
        {
            // An add that would pass the cap is rejected whole rather than filled up to the cap;
            // with a cap of 10 and 8 held, adding 3 fails and leaves 8.
            if (ItemStorage[name] + count > CDefine.InventoryItemMaxCount)
                return false;

            ItemStorage[name] += count;
            player.ShowInventoryInUI();
            return true;
        }
        else if (ItemStorage.Count < CDefine.InventoryMaxCount)
        {
            ItemStorage.Add(name, count);
            player.ShowInventoryInUI();
            return true;
        }

        return false;
    }

    public bool RemoveItem(ItemName name, int count)
    {
        if (ItemStorage.ContainsKey(name))
        {
            if (ItemStorage[name] >= count)
            {
                ItemStorage[name] -= count;
                // Emptied entries are removed so they stop counting toward the distinct-item
                // limit.
                if (ItemStorage[name] == 0)
                    ItemStorage.Remove(name);
                player.ShowInventoryInUI();
                return true;
            }
        }

        return false;
    }

    public void RemoveAll()
    {
        ItemStorage.Clear();
        player.ShowInventoryInUI();
    }

    public void ShowInventory()
    {
        string str = "";
        str += "COUNT : " + ItemStorage.Count;

        foreach (ItemName key in ItemStorage.Keys)
        {
            str += string.Format("\t{0} : {1}\t", key, ItemStorage[key]);
        }

        Debug.Log(str);
    }
}
