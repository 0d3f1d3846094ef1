// Stands in for the game's Unity scenes (TitleScene, GameScene, ClearScene): registers them in the
// build's order and lays each out in code, with the objects and inspector values the scripts use.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Program.cs calls Register before loading TitleScene. Each LayOut method builds its scene from
/// nothing and wires every field by hand. The object names it gives are the ones the host's click
/// command and screen dump look up.
/// </summary>
public static class Scenes
{
    public static void Register()
    {
        SceneManager.AddToBuild("TitleScene", LayOutTitle);
        SceneManager.AddToBuild("GameScene", LayOutGame);
        SceneManager.AddToBuild("ClearScene", LayOutClear);
    }

    static void LayOutTitle()
    {
        TitleScene title = Function.CreateGameObject<TitleScene>("TitleScene", null);
        // The buttons are children of the scene's own object, so the host clicks them by the names
        // Start and Exit.
        AddButton("Start", title.gameObject, title.OnTouchGameStartButton);
        AddButton("Exit", title.gameObject, title.OnTouchExitButton);
    }

    static void LayOutClear()
    {
        ClearScene clear = Function.CreateGameObject<ClearScene>("ClearScene", null);
        AddButton("Exit", clear.gameObject, clear.OnTouchExitButton);
    }

    static void LayOutGame()
    {
        // Blank placeholder sprites, one per item in ItemName order.
        List<Sprite> itemSprites = Enum.GetNames(typeof(ItemName)).Where(n => n != "NONE").Select(n => new Sprite { name = n }).ToList();

        PlayerController player = Function.CreateGameObject<PlayerController>("Player", null);
        // Through the stub LayerMask table this resolves to layer 8.
        player.gameObject.layer = LayerMask.NameToLayer("Player");
        player.playerSpeed = 4;
        player.rigidBody2D = Function.AddComponent<Rigidbody2D>(player.gameObject);
        Function.AddComponent<BoxCollider2D>(player.gameObject).size = new Vector2(0.8f, 0.8f);
        player.animator = Function.AddComponent<Animator>(player.gameObject);
        // The camera is a child of the player, so its world position follows the player. As the
        // only camera it is Camera.main, and its ScreenToWorldPoint centres on that position: a
        // mouse at (480, 270) maps to the player's own point.
        Function.CreateGameObject<Camera>("Main Camera", player.gameObject);

        UIManager hud = Function.CreateGameObject<UIManager>("HUD", null);
        hud.player = player;
        hud.itemSpriteList = itemSprites;
        hud.cashText = AddText("Cash", hud.gameObject, "");
        // HUD and player point at each other. The Cash text starts empty, so Show leaves it out
        // until something sets it.
        player.uiManager = hud;
        player.staminaBar = Function.CreateGameObject<Slider>("Stamina", hud.gameObject);
        // One pocket per inventory slot is added in slot order, so inventoryPocketList[i] is
        // Pocket i. Its texts start empty and appear in the dump only once filled.
        for (int i = 0; i < CDefine.InventoryMaxCount; i++)
        {
            InventoryPocket pocket = Function.CreateGameObject<InventoryPocket>("Pocket" + i, hud.gameObject);
            pocket.uiManager = hud;
            pocket.itemNameText = AddText("Pocket" + i + "Name", pocket.gameObject, "");
            pocket.itemCountText = AddText("Pocket" + i + "Count", pocket.gameObject, "");
            pocket.itemImage = Function.CreateGameObject<Image>("Pocket" + i + "Image", pocket.gameObject);
            pocket.itemNameBackgroundImage = Function.CreateGameObject("NameBackground", pocket.gameObject);
            pocket.itemCountBackgroundImage = Function.CreateGameObject("CountBackground", pocket.gameObject);
            pocket.itemExistBackgroundImage = Function.CreateGameObject("ExistBackground", pocket.gameObject);
            pocket.itemNotExistBackgroundImage = Function.CreateGameObject("EmptyBackground", pocket.gameObject);
            hud.inventoryPocketList.Add(pocket);
        }

        ItemManager itemManager = Function.CreateGameObject<ItemManager>("ItemManager", null);
        itemManager.uiManager = hud;
        itemManager.player = player;
        itemManager.itemSpriteList = itemSprites;
        // This is the one item template. It is deactivated, so it never gets Start or Update
        // itself, and FindObjectsOfType skips it, which also keeps it off the map that Show draws.
        ItemObject item = Function.CreateGameObject<ItemObject>("Item", itemManager.gameObject);
        item.spriteRenderer = Function.AddComponent<SpriteRenderer>(item.gameObject);
        item.boxCollider = Function.AddComponent<BoxCollider2D>(item.gameObject);
        item.boxCollider.isTrigger = true;
        item.boxCollider.size = new Vector2(0.5f, 0.5f);
        item.gameObject.SetActive(false);
        itemManager.itemObject = item.gameObject;
        itemManager.objectParent = Function.CreateGameObject("Items", null);
        // Show looks up this object by the name Marker to print its position.
        itemManager.mousePosObject = Function.CreateGameObject("Marker", null);

        // The base camp lies left of the start and the junk shop right of it; each door faces down.
        itemManager.buildingLimitZoneList.Add(LayOutBuilding<BaseCampDoor>("BaseCamp", -15f));
        // Each building zone is 12 units wide and rises 12 units from y = 4. For x = 15 its
        // corners are (9, 16) and (21, 4), so the door at (15, 5) sits just inside the bottom
        // edge.
        itemManager.buildingLimitZoneList.Add(LayOutBuilding<JunkShopDoor>("JunkShop", 15f));
        // Both NPCs stand at y = 10, inside their building's zone and 5 units above its door. The
        // ship gets a 3-unit square collider and the keeper a 1-unit one.
        SpaceShip spaceShip = LayOutNpc<SpaceShip>("SpaceShip", -15f, 10f, 3f);
        JunkShopKeeper keeper = LayOutNpc<JunkShopKeeper>("JunkShopKeeper", 15f, 10f, 1f);

        JunkShopPanel sellPanel = Function.CreateGameObject<JunkShopPanel>("SellPanel", null);
        sellPanel.itemManager = itemManager;
        sellPanel.player = player;
        sellPanel.sellItemImage = Function.CreateGameObject<Image>("SellItemImage", sellPanel.gameObject);
        sellPanel.sellItemCountText = AddText("SellCount", sellPanel.gameObject, "0");
        sellPanel.sellItemPriceText = AddText("SellPrice", sellPanel.gameObject, "0");
        // There is one select button per inventory slot, named SellItem0 onward. Each has an
        // Image, so Show prints its sprite's name once one is set.
        for (int i = 0; i < CDefine.InventoryMaxCount; i++)
        {
            SellSelectButton select = Function.CreateGameObject<SellSelectButton>("SellItem" + i, sellPanel.gameObject);
            select.image = Function.AddComponent<Image>(select.gameObject);
            // select is declared inside the loop, so each lambda captures its own button and
            // passes that one to OnTouchItemButton.
            Function.AddComponent<Button>(select.gameObject).onClick = () => sellPanel.OnTouchItemButton(select);
            sellPanel.inventoryItemList.Add(select);
        }
        AddButton("Plus", sellPanel.gameObject, sellPanel.OnTouchPlusButton);
        AddButton("Minus", sellPanel.gameObject, sellPanel.OnTouchMinusButton);
        AddButton("Max", sellPanel.gameObject, sellPanel.OnTouchMaxButton);
        AddButton("Sell", sellPanel.gameObject, sellPanel.OnTouchSellButton);
        AddButton("Close", sellPanel.gameObject, sellPanel.OnTouchCloseButton);
        // Panels start hidden; while inactive, their buttons cannot be clicked and Show does not
        // list them.
        sellPanel.gameObject.SetActive(false);
        keeper.junkShopPanel = sellPanel;

        SpaceShipPanel repairPanel = Function.CreateGameObject<SpaceShipPanel>("RepairPanel", null);
        repairPanel.player = player;
        repairPanel.needGearCountText = AddText("NeedGear", repairPanel.gameObject, "( <color=#ff0000>0</color> / 15 )");
        repairPanel.needBoltCountText = AddText("NeedBolt", repairPanel.gameObject, "( <color=#ff0000>0</color> / 15 )");
        AddButton("Gear", repairPanel.gameObject, repairPanel.OnTouchAddItemGearButton);
        AddButton("Bolt", repairPanel.gameObject, repairPanel.OnTouchAddItemBoltButton);
        AddButton("Repair", repairPanel.gameObject, repairPanel.OnTouchRepairButton);
        AddButton("Exit", repairPanel.gameObject, repairPanel.OnTouchExitButton);
        repairPanel.gameObject.SetActive(false);
        spaceShip.spaceShipRepairPanel = repairPanel;

        // ClearPanel is a root object, not a child of the repair panel, so hiding the repair panel
        // leaves it unchanged. Its Next button calls the repair panel's GotoNextScene.
        repairPanel.ClearPanel = Function.CreateGameObject("ClearPanel", null);
        AddButton("Next", repairPanel.ClearPanel, repairPanel.GotoNextScene);
        repairPanel.ClearPanel.SetActive(false);
    }

    /// <summary>The door at the building's bottom edge, its entrance trigger, and the zone where no item spawns.</summary>
    static ZenLimitZone LayOutBuilding<TDoor>(string name, float x) where TDoor : AutoDoor
    {
        // Doors stand at y = 5. The entrance is the door's child, so its 3 by 3 trigger moves with
        // the door.
        TDoor door = Function.CreateGameObject<TDoor>(name + "Door", null);
        door.transform.position = new Vector3(x, 5f);
        door.doorAnimator = Function.AddComponent<Animator>(door.gameObject);
        DoorController entrance = Function.CreateGameObject<DoorController>(name + "Entrance", door.gameObject);
        entrance.door = door;
        BoxCollider2D trigger = Function.AddComponent<BoxCollider2D>(entrance.gameObject);
        trigger.isTrigger = true;
        trigger.size = new Vector2(3f, 3f);

        // The zone keeps only the corner transforms; the corner objects themselves are separate
        // root objects. For x = -15 the corners are (-21, 16) and (-9, 4).
        ZenLimitZone zone = new ZenLimitZone();
        zone.leftTop = Function.CreateGameObject(name + "LeftTop", null).transform;
        zone.leftTop.position = new Vector3(x - 6f, 16f);
        zone.rightBottom = Function.CreateGameObject(name + "RightBottom", null).transform;
        zone.rightBottom.position = new Vector3(x + 6f, 4f);
        return zone;
    }

    /// <summary>
    /// The NPC gets a square collider of side size at (x, y) and a pop renderer that starts
    /// disabled, so Show lists no pop-up until the NPC code enables it.
    /// </summary>
    static T LayOutNpc<T>(string name, float x, float y, float size) where T : NpcController
    {
        T npc = Function.CreateGameObject<T>(name, null);
        npc.transform.position = new Vector3(x, y);
        Function.AddComponent<BoxCollider2D>(npc.gameObject).size = new Vector2(size, size);
        npc.communicationPop = Function.CreateGameObject<SpriteRenderer>(name + "Pop", npc.gameObject);
        npc.communicationPop.enabled = false;
        return npc;
    }

    static Text AddText(string name, GameObject parent, string text)
    {
        Text label = Function.CreateGameObject<Text>(name, parent);
        label.text = text;
        return label;
    }

    /// <summary>
    /// Assigning onClick replaces any earlier handler; the host's click command calls it directly.
    /// </summary>
    static void AddButton(string name, GameObject parent, Action onClick)
    {
        Function.CreateGameObject<Button>(name, parent).onClick = onClick;
    }
}
