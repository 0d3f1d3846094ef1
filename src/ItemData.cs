/*
 * Describes an item's name, display name, type, prices and recipe, and builds a fresh instance for
 * each known item name on every lookup. GetItemData dispatches on the name to one private builder
 * per item. Each builder starts from the default constructor and overwrites every field.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class ItemData
{
    public ItemName name;
    public string nameKR;
    public ItemType type;
    public int sellPrice;
    public int mixPrice;
    /// <summary>
    /// Maps each ingredient item to the count it needs, and is empty for items with no recipe.
    /// </summary>
    public Dictionary<ItemName, int> recipeDictioary;

    /// <summary>
    /// These defaults mark an unset item: NONE name and type, zero prices and an empty recipe, so
    /// no reference field is null.
    /// </summary>
    public ItemData()
    {
        name = ItemName.NONE;
        type = ItemType.NONE;
        nameKR = "";
        sellPrice = 0;
        mixPrice = 0;
        recipeDictioary = new Dictionary<ItemName, int>();
    }

    /// <summary>
    /// Returns null for NONE or any name without a builder below, so callers must check the result.
    /// Each call returns a new object, so changes to one result don't affect later lookups.
    /// </summary>
    public static ItemData GetItemData(ItemName itemName)
    {
        if (itemName.Equals(ItemName.PAPER)) return GetPaperData();
        else if (itemName.Equals(ItemName.CAN)) return GetCanData();
        else if (itemName.Equals(ItemName.BOLT)) return GetBoltData();
        else if (itemName.Equals(ItemName.GEAR)) return GetGearData();
        else if (itemName.Equals(ItemName.PIPE)) return GetPipeData();
        else if (itemName.Equals(ItemName.ENGINE)) return GetEngineData();
        else if (itemName.Equals(ItemName.CHAIN)) return GetChainData();
        else return null;
    }

    private static ItemData GetPaperData()
    {
        ItemData item = new ItemData();
        item.name = ItemName.PAPER;
        item.nameKR = "신문지";
        item.type = ItemType.JUNK;
        item.sellPrice = 100;
        item.mixPrice = 0;
        // This replaces the empty recipe the constructor already made; the other plain builders do
        // the same.
        item.recipeDictioary = new Dictionary<ItemName, int>();

        return item;
    }

    private static ItemData GetCanData()
    {
        ItemData item = new ItemData();
        item.name = ItemName.CAN;
        item.nameKR = "깡통";
        item.type = ItemType.JUNK;
        item.sellPrice = 150;
        item.mixPrice = 0;
        item.recipeDictioary = new Dictionary<ItemName, int>();

        return item;
    }

    private static ItemData GetBoltData()
    {
        ItemData item = new ItemData();
        item.name = ItemName.BOLT;
        item.nameKR = "나사";
        item.type = ItemType.PART;
        item.sellPrice = 125;
        item.mixPrice = 0;
        item.recipeDictioary = new Dictionary<ItemName, int>();

        return item;
    }

    private static ItemData GetGearData()
    {
        ItemData item = new ItemData();
        item.name = ItemName.GEAR;
        item.nameKR = "톱니바퀴";
        item.type = ItemType.PART;
        item.sellPrice = 200;
        item.mixPrice = 0;
        item.recipeDictioary = new Dictionary<ItemName, int>();

        return item;
    }

    private static ItemData GetPipeData()
    {
        ItemData item = new ItemData();
        item.name = ItemName.PIPE;
        item.nameKR = "파이프";
        item.type = ItemType.PART;
        item.sellPrice = 150;
        item.mixPrice = 0;
        item.recipeDictioary = new Dictionary<ItemName, int>();

        return item;
    }

    private static ItemData GetEngineData()
    {
        ItemData item = new ItemData();
        item.name = ItemName.ENGINE;
        item.nameKR = "엔진";
        item.type = ItemType.UNIT;
        item.sellPrice = 1650;
        // Only the UNIT builders set a nonzero mixPrice and fill a recipe; the engine needs 10
        // BOLT and 5 GEAR.
        item.mixPrice = 1500;
        item.recipeDictioary = new Dictionary<ItemName, int>()
        {
            { ItemName.BOLT, 10 },
            { ItemName.GEAR, 5 }
        };

        return item;
    }

    private static ItemData GetChainData()
    {
        ItemData item = new ItemData();
        item.name = ItemName.CHAIN;
        item.nameKR = "체인";
        item.type = ItemType.UNIT;
        item.sellPrice = 1200;
        // For the chain, mixPrice 2400 is above its sellPrice 1200, while the engine's 1500 is
        // below its 1650.
        item.mixPrice = 2400;
        item.recipeDictioary = new Dictionary<ItemName, int>()
        {
            { ItemName.BOLT, 8 },
            { ItemName.GEAR, 2 }
        };

        return item;
    }
}
