/*
 * Pushes the game's rules to their edges: amounts at and past their caps, actions taken without a
 * selection or enough cash, clocks under both pauses, pools under load, bodies other than the
 * player, and resource keys that do not exist. Each test starts from a fresh scene through Play,
 * acts through the game's own methods or buttons, and reads the results at once or after whole
 * 1/60-second frames, so delays are checked as frame counts.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;
using static Play;

/// <summary>The rules, branches and error paths that the jobs rest on.</summary>
public class RuleTests
{
    [Fact]
    public void InventoryRefusesOverfullStacksAndRemovingMoreThanHeld()
    {
        Load("GameScene");
        Inventory inventory = Player.inventory;
        // A stack holds at most 99: 95 fits, adding 5 to reach 100 is refused and leaves 95, while
        // 4 more reaches exactly 99.
        Assert.True(inventory.AddItem(ItemName.CAN, 95));
        Assert.False(inventory.AddItem(ItemName.CAN, 5));
        Assert.True(inventory.AddItem(ItemName.CAN, 4));
        // Removing more than held, or an item never added, is refused and leaves the 99 cans in
        // storage and on the first pocket.
        Assert.False(inventory.RemoveItem(ItemName.CAN, 100));
        Assert.False(inventory.RemoveItem(ItemName.GEAR, 1));
        Assert.Equal(99, inventory.ItemStorage[ItemName.CAN]);
        Assert.Equal("99", Player.uiManager.inventoryPocketList[0].itemCountText.text);

        // Removing the whole stack deletes the key from storage rather than keeping a zero, and
        // blanks the pocket's name.
        Assert.True(inventory.RemoveItem(ItemName.CAN, 99));
        Assert.Empty(inventory.ItemStorage);
        Assert.Equal("", Player.uiManager.inventoryPocketList[0].itemNameText.text);

        // A full stack leaves a touched item on the field, still able to be picked up.
        inventory.AddItem(ItemName.GEAR, 99);
        // With 99 gears held the touched gear cannot be added, so 12 frames later it is still in
        // use with its collider on, unlike the pickup in the job tests.
        ItemObject gear = Find<ItemManager>().GetItem(ItemName.GEAR);
        gear.SetPosition(new Vector3(0.5f, 0.5f));
        Wait(0.2f);
        Assert.True(gear.isUsed);
        Assert.True(gear.boxCollider.enabled);
    }

    [Fact]
    public void SellCountStaysBetweenOneAndTheHeldAmountAndNeedsASelection()
    {
        Load("GameScene");
        Player.inventory.AddItem(ItemName.PAPER, 2);
        Talk<JunkShopKeeper>();
        JunkShopPanel panel = Find<JunkShopPanel>();
        // Before any item is selected, Plus, Max and Sell do nothing: no cash is paid and the
        // price stays 0.
        Click("Plus");
        Click("Max");
        Click("Sell");
        Assert.Equal(0, Player.cash);
        Assert.Equal("0", panel.sellItemPriceText.text);

        Click("SellItem0");
        // The count starts at 1 on selection and Minus cannot take it lower; Plus stops at the 2
        // papers held, so the second Plus changes nothing, and 200 for two makes a paper worth
        // 100.
        Click("Minus");
        Assert.Equal("1", panel.sellItemCountText.text);
        Click("Plus");
        Click("Plus");
        Assert.Equal("2", panel.sellItemCountText.text);
        Assert.Equal("200", panel.sellItemPriceText.text);
        Click("Minus");
        // Selling one after Minus pays 100 and leaves one paper.
        Click("Sell");
        Assert.Equal(100, Player.cash);
        Assert.Equal(1, Player.inventory.ItemStorage[ItemName.PAPER]);
    }

    [Fact]
    public void RepairTakesAtMostFifteenAndNeedsFiveThousandCash()
    {
        Load("GameScene");
        // Sixteen clicks on each part button take only 15 gears, leaving one of 16 behind, and all
        // 14 bolts, a short count that the text shows in red rich text.
        Player.inventory.AddItem(ItemName.GEAR, 16);
        Player.inventory.AddItem(ItemName.BOLT, 14);
        Player.AddCash(4999);
        Talk<SpaceShip>();
        SpaceShipPanel panel = Find<SpaceShipPanel>();
        for (int i = 0; i < 16; i++)
        {
            Click("Gear");
            Click("Bolt");
        }
        Assert.Equal(1, Player.inventory.ItemStorage[ItemName.GEAR]);
        Assert.Equal("( <color=#ff0000>14</color> / 15 )", panel.needBoltCountText.text);

        // After Exit and a second Talk, one more bolt click brings bolts to 15, and the gears
        // given before Exit still count, as the later repair succeeds.
        Click("Exit");
        Assert.False(panel.gameObject.activeSelf);
        Player.inventory.AddItem(ItemName.BOLT, 1);
        Talk<SpaceShip>();
        Click("Bolt");
        // With 4999 cash the repair is refused: after 36 frames ClearPanel is still hidden.
        Click("Repair");
        Wait(0.6f);
        Assert.False(panel.ClearPanel.activeSelf);

        // RemoveCash refuses 5000 from 4999 and takes nothing, as the later success shows; one
        // more unit of cash makes the same Repair click succeed.
        Assert.False(Player.RemoveCash(5000));
        Player.AddCash(1);
        Click("Repair");
        Wait(0.6f);
        Assert.True(panel.ClearPanel.activeSelf);
    }

    [Fact]
    public void PowerPauseOverridesPauseAndFixedStepsFollowTheSpeed()
    {
        Load("TitleScene");
        TimeController clock = TimeController.Instance;
        // At ×2 the fixed step is 0.04, twice 0.02; ordinary pause zeroes it, while the power
        // clock keeps running at 0.2 and reports speed 2.
        Engine.Frame(0.1f);
        clock.SetSpeedX2();
        Assert.Equal(0.04f, clock.FixedDeltaTime, 4);
        clock.SetPause(true);
        Assert.Equal(0f, clock.FixedDeltaTime);
        Assert.Equal(0.2f, clock.PowerDeltaTime, 4);
        Assert.Equal(2f, clock.PowerSpeed);

        clock.SetPause(false);
        // Power pause forces Pause true and Speed 0 even after SetPause(false).
        clock.SetPowerPause(true);
        Assert.True(clock.Pause);
        Assert.Equal(0f, clock.Speed);
        Assert.Equal(0f, clock.DeltaTime);
        // Lifting power pause while ordinary pause is set leaves Pause true, and the power delta
        // returns to 0.2 at the kept ×2 speed.
        clock.SetPause(true);
        clock.SetPowerPause(false);
        Assert.True(clock.Pause);
        Assert.Equal(0.2f, clock.PowerDeltaTime, 4);
    }

    [Fact]
    public void SpawningWaitsAtThreeHundredAndThePoolGrowsByTen()
    {
        Load("GameScene");
        ItemManager itemManager = Find<ItemManager>();
        // The pool starts with exactly the 300 items it spawned.
        Assert.Equal(300, itemManager.itemPool.GetItemCount());
        Wait(3f);
        // After a return, the refill takes longer than 0.5 seconds (30 frames) but comes within
        // 1.05 (63 frames), and it reuses the freed item, since the pool total stays 300.
        itemManager.ReturnToPool(itemManager.itemPool.GetUsedItemList[0]);
        Wait(0.5f);
        Assert.Equal(299, itemManager.itemPool.GetUsedItemList.Count);
        Wait(0.55f);
        Assert.Equal(300, itemManager.itemPool.GetUsedItemList.Count);
        Assert.Equal(300, itemManager.itemPool.GetItemCount());

        // Asking for one more item while all 300 are in use grows the pool by 10 to 310.
        itemManager.GetItem(ItemName.BOLT).SetPosition(new Vector3(30.5f, 30.5f));
        Assert.Equal(310, itemManager.itemPool.GetItemCount());
        // That request left 301 in use; two returns make 299, and with the clock paused no spawn
        // refills them in 2 seconds.
        TimeController.Instance.SetPause(true);
        itemManager.ReturnToPool(itemManager.itemPool.GetUsedItemList[0]);
        itemManager.ReturnToPool(itemManager.itemPool.GetUsedItemList[0]);
        Wait(2f);
        Assert.Equal(299, itemManager.itemPool.GetUsedItemList.Count);
    }

    [Fact]
    public void DashNeedsStaminaAndMovementToDrainIt()
    {
        Load("GameScene");
        // Z alone, without movement, leaves stamina at 10 after a full second.
        Input.PressKey(KeyCode.Z);
        Wait(1f);
        Assert.Equal(10f, Player.Stamina, 3);

        // Dashing downward for 7 seconds uses up the stamina; the player then falls back to
        // normalSpeed, moving at 4 units a second.
        Input.SetAxisRaw("Vertical", -1f);
        Wait(7f);
        Assert.True(Player.Stamina <= 0f);
        Assert.Equal(Player.normalSpeed, Player.playerSpeed);
        Assert.Equal(4f, -Player.rigidBody2D.velocity.y);
    }

    [Fact]
    public void OnlyThePlayerOpensDoorsAndTalks()
    {
        Load("GameScene");
        // The cart needs both a Rigidbody2D and a BoxCollider2D, because the physics stub only
        // tests pairs led by a collider whose object has a body; standing where the player opens
        // the door, it opens nothing and shows no pop-up.
        GameObject cart = new GameObject("Cart");
        cart.AddComponent<Rigidbody2D>();
        cart.AddComponent<BoxCollider2D>();
        cart.transform.position = new Vector3(15f, 9.5f);
        Wait(1f / 60f);
        cart.transform.position = new Vector3(15f, 4f);
        Wait(2f / 60f);
        Assert.False(Function.IsCurrentAnimationName(Find<JunkShopDoor>().doorAnimator, "Open"));
        Assert.False(Find<JunkShopKeeper>().communicationPop.enabled);

        // Space then opens no shop panel, since no talk was started.
        Input.PressKey(KeyCode.Space);
        Wait(1f / 60f);
        Assert.Null(Find<JunkShopPanel>());
    }

    [Fact]
    public void VolumesMultiplyAndIdleSourcesAreReused()
    {
        Load("TitleScene");
        SoundController sound = SoundController.Instance;
        // Volumes are percentages multiplied together: main 50 and BGM 80 give 0.5 × 0.8 = 0.4 on
        // the BGM source.
        sound.SetMainVolume(50);
        sound.SetBGMVolume(80);
        sound.PlayBGM("Sounds/click");
        Assert.Equal(0.4f, sound.GetComponentInChildren<AudioSource>().volume, 4);

        // Two effects add two sources to the BGM one, found in that order; effect volume 40 sets
        // the last to 0.5 × 0.4 = 0.2, and main 100 then makes the BGM 0.8 and an effect 0.4.
        sound.PlayEffectSound("Sounds/click");
        sound.PlayEffectSound("Sounds/pop");
        List<AudioSource> sources = Object.FindObjectsOfType<AudioSource>().ToList();
        Assert.Equal(3, sources.Count);
        sound.SetEffectVolume(40);
        Assert.Equal(0.2f, sources[2].volume, 4);
        sound.SetMainVolume(100);
        Assert.Equal(0.8f, sources[0].volume, 4);
        Assert.Equal(0.4f, sources[1].volume, 4);

        // After 12 frames both effects have ended, and a new effect reuses an idle source instead
        // of adding a fourth.
        Wait(0.2f);
        sound.PlayEffectSound("Sounds/pop");
        Assert.Equal(3, Object.FindObjectsOfType<AudioSource>().Length);
        // Two more plays with callbacks leave a fourth source, at 1 × 0.4 = 0.4.
        sound.PlayEffectWithCallback("Sounds/pop", () => { });
        sound.PlayEffectWithCallback("Sounds/pop", () => { });
        Assert.Equal(0.4f, Object.FindObjectsOfType<AudioSource>()[3].volume, 4);
    }

    [Fact]
    public void ResourceCacheKeepsMissesButNotMissingFonts()
    {
        Load("TitleScene");
        ResourceController resources = ResourceController.Instance;
        // A missing clip gives null, and again when asked with false, so the miss was kept.
        Assert.Null(resources.GetAudioClipForKey("Sounds/none"));
        Assert.Null(resources.GetAudioClipForKey("Sounds/none", false));
        // With false, a sprite path never loaded throws KeyNotFoundException instead of loading.
        Assert.Throws<KeyNotFoundException>(() => resources.GetSpriteForKey("Test/None", false));
        // A missing font gives null but is not kept: the same key with false then throws.
        Assert.Null(resources.GetFontForKey("Test/None"));
        Assert.Throws<KeyNotFoundException>(() => resources.GetFontForKey("Test/None", false));
        // An unknown sprite name inside an existing sheet also throws.
        Assert.Throws<KeyNotFoundException>(() => resources.GetSpriteForKey("Test/Atlas", "Middle"));
    }

    [Fact]
    public void CopiesResetOrKeepTheOriginsPlaceAndDigitsNeedACount()
    {
        Load("TitleScene");
        GameObject parent = Function.CreateGameObject("Parent", null);
        parent.transform.position = new Vector3(10f, 0f);
        GameObject origin = Function.CreateGameObject("Origin", parent);
        origin.transform.localPosition = new Vector3(1f, 2f);
        // Origin sits at (11, 2) in the world; a default copy is reset to the parent's (10, 0),
        // while passing false, false or using the generic overload keeps (11, 2).
        Assert.Equal(new Vector3(10f, 0f), Function.CreateCopiedGameObject("Reset", origin, parent).transform.position);
        Assert.Equal(new Vector3(11f, 2f), Function.CreateCopiedGameObject("Kept", origin, parent, false, false).transform.position);
        Assert.Equal(new Vector3(11f, 2f), Function.CreateCopiedGameObject<Transform>("Generic", origin, parent).position);

        // Zero digits yields the number's plain ToString, while 3 pads to 2.500.
        Assert.Equal(2.5f.ToString(), Function.FloatToDigitString(2.5f, 0));
        Assert.Equal("2.500", Function.FloatToDigitString(2.5f, 3));
    }
}
