/*
 * Drives each feature of the game once through Play: every test reloads a scene from scratch, then
 * feeds input, clicks buttons by object name and advances whole 1/60-second frames, asserting on
 * the components it finds. Wait turns seconds into rounded frame counts, so 0.2 seconds is 12
 * frames and 1.05 is 63, and delays are checked at those frame boundaries. The tests share static
 * engine state and rely on Load resetting it and seeding Random with 7, so each test starts from
 * the same field.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Play;

/// <summary>One short test for each job of the game, through the scenes as the host joins them.</summary>
public class JobTests
{
    [Fact]
    public void StartOnTheTitleLoadsTheGameAfterTheClick()
    {
        Load("TitleScene");
        Click("Start");
        // Right after the click the title is still active; the change lands within 0.2 seconds (12
        // frames), so the Start button's load is delayed rather than immediate.
        Assert.Equal("TitleScene", Scene);
        Wait(0.2f);
        Assert.Equal("GameScene", Scene);

        Load("TitleScene");
        // A TitleButton on a bare new object, calling OnclickStart directly, reaches the game
        // within a single frame, unlike the Start button path above.
        new GameObject().AddComponent<TitleButton>().OnclickStart();
        Wait(1f / 60f);
        Assert.Equal("GameScene", Scene);
    }

    [Fact]
    public void ExitEndsTheGameFromTheTitleAndTheClearScene()
    {
        int quits = 0;
        System.Action quit = () => quits++;
        // Quits are counted through Application.quitting; the handler is taken off before the last
        // assertion so that a failure there cannot leave it attached to the event.
        Application.quitting += quit;
        Load("TitleScene");
        Click("Exit");
        // From the title, Exit quits only after a delay: no quit right after the click, one within
        // 12 frames.
        Assert.Equal(0, quits);
        Wait(0.2f);
        Assert.Equal(1, quits);
        Load("ClearScene");
        // On the clear scene, the Exit button and a direct OnClickExit each quit with no wait at
        // all, which takes the total from 1 to 3.
        Click("Exit");
        new GameObject().AddComponent<TitleButton>().OnClickExit();
        Application.quitting -= quit;
        Assert.Equal(3, quits);
    }

    [Fact]
    public void ArrowsWalkAndTurnAndZDashesWhileStaminaDrains()
    {
        Load("GameScene");
        // Horizontal 1 for 60 frames brings the player to x = 4, four units a second, and facing
        // right shows as a y rotation of 180.
        Input.SetAxisRaw("Horizontal", 1f);
        Wait(1f);
        Assert.Equal(4f, Player.transform.position.x, 2);
        Assert.Equal(180f, Player.transform.rotation.eulerAngles.y);

        // Holding Z as well moves x from 4 to 16 in the next second, 12 units a second, and lowers
        // the stamina slider to 0.85.
        Input.PressKey(KeyCode.Z);
        Wait(1f);
        Assert.Equal(16f, Player.transform.position.x, 2);
        Assert.Equal(0.85f, Find<Slider>().value, 3);

        Input.ReleaseKey(KeyCode.Z);
        // Leftward for half a second goes from 16 to 14, back at 4 units a second once Z is up,
        // and turns the y rotation to 0; stamina meanwhile reaches 9.25.
        Input.SetAxisRaw("Horizontal", -1f);
        Wait(0.5f);
        Assert.Equal(14f, Player.transform.position.x, 2);
        Assert.Equal(0f, Player.transform.rotation.eulerAngles.y);
        Assert.Equal(9.25f, Player.Stamina, 3);
    }

    [Fact]
    public void ThreeHundredItemsSpreadAndOneMoreComesEachSecond()
    {
        Load("GameScene");
        ItemManager itemManager = Find<ItemManager>();
        var items = itemManager.itemPool.GetUsedItemList;
        // Loading the game scene fills the field with 300 items at distinct positions, none inside
        // a building limit zone and none within 2 units of the origin.
        Assert.Equal(300, items.Count);
        Assert.Equal(300, items.Select(i => i.transform.position).Distinct().Count());
        Assert.DoesNotContain(items, i => itemManager.buildingLimitZoneList.Any(z => z.IsInnerLimit(i.transform.position)));
        Assert.DoesNotContain(items, i => Vector3.Distance(i.transform.position, Vector3.zero) < 2f);

        // Returning one item drops the used count to 299; within 1.05 seconds (63 frames) a new
        // one is spawned to make 300 again.
        itemManager.ReturnToPool(items[0]);
        Assert.Equal(299, itemManager.itemPool.GetUsedItemList.Count);
        Wait(1.05f);
        Assert.Equal(300, itemManager.itemPool.GetUsedItemList.Count);

        // One world unit is 54 pixels on the 960 x 540 screen, centred on the player.
        Input.mousePosition = new Vector3(480f + 54f, 270f + 27f);
        // The pointer sits (1, 0.5) units from the screen centre, and the expected (1.5, 0.5) is
        // the middle of the whole-unit cell holding that point.
        Wait(1f / 60f);
        Assert.Equal(new Vector3(1.5f, 0.5f), itemManager.mousePosObject.transform.position);
    }

    [Fact]
    public void TouchingAnItemPutsItInTheInventoryAndPockets()
    {
        Load("GameScene");
        ItemObject gear = Find<ItemManager>().GetItem(ItemName.GEAR);
        // Placing a gear at (0.5, 0.5) puts it on the player, and one frame of contact adds it to
        // the inventory, turns off its collider and fills the first pocket with the gear's name,
        // count and sprite.
        gear.SetPosition(new Vector3(0.5f, 0.5f));
        Wait(1f / 60f);
        Assert.Equal(1, Player.inventory.ItemStorage[ItemName.GEAR]);
        Assert.False(gear.boxCollider.enabled);
        InventoryPocket pocket = Player.uiManager.inventoryPocketList[0];
        Assert.Equal("톱니바퀴", pocket.itemNameText.text);
        Assert.Equal("1", pocket.itemCountText.text);
        Assert.Equal("GEAR", pocket.itemImage.sprite.name);

        // Within 0.2 seconds the picked-up gear is released from use and its object deactivated.
        Wait(0.2f);
        Assert.False(gear.isUsed);
        Assert.False(gear.gameObject.activeSelf);
    }

    [Fact]
    public void DoorsOpenWhileThePlayerStandsInTheEntrance()
    {
        Load("GameScene");
        JunkShopDoor shopDoor = Find<JunkShopDoor>();
        // Standing at (15, 4), the shop door's entrance, switches its animator to Open in one
        // frame; moving to (-15, 4) closes it and opens the base camp door instead.
        Player.transform.position = new Vector3(15f, 4f);
        Wait(1f / 60f);
        Assert.True(Function.IsCurrentAnimationName(shopDoor.doorAnimator, "Open"));
        Player.transform.position = new Vector3(-15f, 4f);
        Wait(1f / 60f);
        Assert.True(Function.IsCurrentAnimationName(shopDoor.doorAnimator, "Close"));
        Assert.True(Function.IsCurrentAnimationName(Find<BaseCampDoor>().doorAnimator, "Open"));
    }

    [Fact]
    public void TouchingACharacterShowsItsPopUpAndSpaceOpensItsPanel()
    {
        Load("GameScene");
        JunkShopKeeper keeper = Find<JunkShopKeeper>();
        Talk<JunkShopKeeper>();
        // After Talk, both the keeper's pop-up and its shop panel are on.
        Assert.True(keeper.communicationPop.enabled);
        Assert.True(keeper.junkShopPanel.gameObject.activeSelf);

        // Talking to the ship next turns the keeper's pop-up off, shows the ship's own and brings
        // a SpaceShipPanel into existence.
        Talk<SpaceShip>();
        Assert.False(keeper.communicationPop.enabled);
        Assert.True(Find<SpaceShip>().communicationPop.enabled);
        Assert.NotNull(Find<SpaceShipPanel>());
    }

    [Fact]
    public void SellingPaysCountTimesPriceAndTakesTheItems()
    {
        Load("GameScene");
        Player.inventory.AddItem(ItemName.CAN, 7);
        Talk<JunkShopKeeper>();
        JunkShopPanel panel = Find<JunkShopPanel>();
        Click("SellItem0");
        Click("Max");
        // Seven cans are selected with SellItem0 and Max; the price text of 1050 is 7 × 150, so a
        // can sells for 150.
        Assert.Equal("7", panel.sellItemCountText.text);
        Assert.Equal("1050", panel.sellItemPriceText.text);
        // Selling pays 1050 into cash and the HUD, removes the cans entirely from storage and
        // clears the selection back to a count of 0 and ItemName.NONE.
        Click("Sell");
        Assert.Equal(1050, Player.cash);
        Assert.Equal("1050", Player.uiManager.cashText.text);
        Assert.Empty(Player.inventory.ItemStorage);
        Assert.Equal("0", panel.sellItemCountText.text);
        Assert.Equal(ItemName.NONE, panel.targetItemName);
        // Close hides the panel rather than destroying it, since the same object is still checked
        // afterward.
        Click("Close");
        Assert.False(panel.gameObject.activeSelf);
    }

    [Fact]
    public void RepairingWithFifteenGearsAndBoltsAndCashLeadsToTheClearScene()
    {
        Load("GameScene");
        // Fifteen each of gears and bolts plus 5000 cash meet the repair needs; fifteen clicks of
        // each button move every part from the inventory into the panel, leaving storage empty.
        Player.inventory.AddItem(ItemName.GEAR, 15);
        Player.inventory.AddItem(ItemName.BOLT, 15);
        Player.AddCash(5000);
        Talk<SpaceShip>();
        SpaceShipPanel panel = Find<SpaceShipPanel>();
        for (int i = 0; i < 15; i++)
        {
            Click("Gear");
            Click("Bolt");
        }
        Assert.Equal("( 15 / 15 )", panel.needGearCountText.text);
        Assert.Equal("( 15 / 15 )", panel.needBoltCountText.text);
        Assert.Empty(Player.inventory.ItemStorage);
        // The repair is not instant: the panel is still open after the click, and within 0.6
        // seconds (36 frames) it closes and ClearPanel shows.
        Click("Repair");
        Assert.True(panel.gameObject.activeSelf);
        Wait(0.6f);
        Assert.False(panel.gameObject.activeSelf);
        Assert.True(panel.ClearPanel.activeSelf);
        // Next loads the clear scene within one frame.
        Click("Next");
        Wait(1f / 60f);
        Assert.Equal("ClearScene", Scene);
    }

    [Fact]
    public void TheGameClockPausesAndRunsAtItsSpeeds()
    {
        Load("TitleScene");
        TimeController clock = TimeController.Instance;
        // One frame of 0.1 seconds sets the clock's base delta; each speed setter rescales
        // DeltaTime at once, without another frame, to 0.2, 0.5 and 1 for ×2, ×5 and ×10.
        Engine.Frame(0.1f);
        Assert.Equal(0.1f, clock.DeltaTime, 4);
        clock.SetSpeedX2();
        Assert.Equal(0.2f, clock.DeltaTime, 4);
        clock.SetSpeedX5();
        Assert.Equal(0.5f, clock.DeltaTime, 4);
        clock.SetSpeedX10();
        Assert.Equal(1f, clock.DeltaTime, 4);
        // Pause makes DeltaTime 0; power pause separately makes PowerDeltaTime 0, and lifting both
        // at ×1 restores the 0.1 delta.
        clock.SetPause(true);
        Assert.Equal(0f, clock.DeltaTime);
        clock.SetPause(false);
        clock.SetSpeedX1();
        clock.SetPowerPause(true);
        Assert.Equal(0f, clock.PowerDeltaTime);
        clock.SetPowerPause(false);
        Assert.Equal(0.1f, clock.DeltaTime, 4);
    }

    [Fact]
    public void SoundsPlayPauseStopAndCallBack()
    {
        Load("TitleScene");
        SoundController sound = SoundController.Instance;
        // The BGM source is the first AudioSource found among the controller's children; PlayBGM
        // with a path starts it, and PauseBGM and StopBGM each leave it silent.
        AudioSource bgm = sound.GetComponentInChildren<AudioSource>();
        sound.PlayBGM("Sounds/click");
        Assert.True(bgm.isPlaying);
        sound.PauseBGM();
        Assert.False(bgm.isPlaying);
        sound.PlayBGM();
        sound.StopBGM();
        Assert.False(bgm.isPlaying);

        sound.PlayEffectSound("Sounds/pop");
        // An effect plays on some source other than the BGM one.
        Assert.Contains(UnityEngine.Object.FindObjectsOfType<AudioSource>(), s => s != bgm && s.isPlaying);
        int calls = 0;
        // Three callbacks are set up: after 9 frames two have fired, and the third arrives by 0.55
        // seconds in total, in line with the 0.5-second repair_metal clip.
        sound.PlayBGMWithCallback("Sounds/pop", () => calls++);
        sound.PlayEffectWithCallback("Sounds/click", () => calls++);
        sound.PlayEffectWithCallback(ResourceController.Instance.GetAudioClipForKey("Sounds/repair_metal"), () => calls++);
        Wait(0.15f);
        Assert.Equal(2, calls);
        Wait(0.4f);
        Assert.Equal(3, calls);

        sound.PlayEffectSound("Sounds/cash_register");
        // PauseAllEffectSound and StopAllEffectSound each leave no source of any kind playing, the
        // BGM having been stopped earlier.
        sound.PauseAllEffectSound();
        Assert.DoesNotContain(UnityEngine.Object.FindObjectsOfType<AudioSource>(), s => s.isPlaying);
        sound.PlayEffectSound("Sounds/cash_register");
        sound.StopAllEffectSound();
        Assert.DoesNotContain(UnityEngine.Object.FindObjectsOfType<AudioSource>(), s => s.isPlaying);
    }

    [Fact]
    public void ResourcesLoadByPathOnce()
    {
        Load("TitleScene");
        ResourceController resources = ResourceController.Instance;
        // Each getter returns the same instance for a repeated key, so loads are cached; the audio
        // clip reports 0.5 seconds.
        AudioClip clip = resources.GetAudioClipForKey("Sounds/repair_metal");
        Assert.Equal(0.5f, clip.length, 3);
        Assert.Same(clip, resources.GetAudioClipForKey("Sounds/repair_metal"));
        Assert.Same(resources.GetObjectForKey("Test/Crate"), resources.GetObjectForKey("Test/Crate"));
        Assert.Equal("Crate", resources.GetObjectForKey("Test/Crate").name);
        Assert.Same(resources.GetSpriteForKey("Test/Atlas/Left"), resources.GetSpriteForKey("Test/Atlas/Left"));
        // With a second argument, GetSpriteForKey picks a named sprite out of the sheet at the
        // path, here Right from Test/Atlas.
        Assert.Equal("Right", resources.GetSpriteForKey("Test/Atlas", "Right").name);
        Assert.Same(resources.GetSpriteForKey("Test/Atlas", "Left"), resources.GetSpriteForKey("Test/Atlas", "Left"));
        Assert.Same(resources.GetFontForKey("Test/Title"), resources.GetFontForKey("Test/Title"));
        // A bare font file name with no folder also resolves.
        Assert.NotNull(resources.GetFontForKey("LegacyRuntime.ttf"));
        Assert.Same(resources.GetAnimatorControllerForKey("Test/Door"), resources.GetAnimatorControllerForKey("Test/Door"));
    }

    [Fact]
    public void ScenesChangeAddRemoveAndReload()
    {
        Load("TitleScene");
        SceneChanger scenes = SceneChanger.Instance;
        // A single-mode change replaces the title: after one frame the game scene is active and no
        // TitleScene component remains.
        scenes.ChangeScene(SceneIndex.GameScene);
        Wait(1f / 60f);
        Assert.Equal("GameScene", Scene);
        Assert.Null(Find<TitleScene>());
        PlayerController player = Player;

        // Loading the clear scene additively adds its ClearScene component while keeping the same
        // player and leaving GameScene active.
        scenes.ChangeScene(SceneIndex.ClearScene, UnityEngine.SceneManagement.LoadSceneMode.Additive);
        Wait(1f / 60f);
        Assert.NotNull(Find<ClearScene>());
        Assert.Same(player, Player);
        Assert.Equal("GameScene", Scene);

        // Removing the clear scene destroys its objects but not the player.
        scenes.RemoveScene(SceneIndex.ClearScene);
        Wait(1f / 60f);
        Assert.Null(Find<ClearScene>());
        Assert.Same(player, Player);

        // Reloading rebuilds the active scene, so the player found afterward is a new object.
        scenes.ReLoadScene();
        Wait(1f / 60f);
        Assert.NotSame(player, Player);
    }

    [Fact]
    public void HelpersFindCreateCopyParseAndMeasure()
    {
        Load("GameScene");
        // Function.Log takes a format string and its arguments.
        Function.Log("{0} of {1}", 1, 2);
        // FindComponent looks up a component on the object with the given name, and AddComponent
        // returns the Animator already on the object rather than a second one.
        Assert.Same(Player, Function.FindComponent<PlayerController>("Player"));
        Assert.Same(Player.uiManager.cashText, Function.FindComponent<Text>("HUD"));
        Assert.Same(Player.animator, Function.AddComponent<Animator>(Player.gameObject));

        GameObject parent = Function.CreateGameObject("Parent", null);
        parent.transform.position = new Vector3(3f, 4f);
        // A child made under a parent takes the parent's world position, (3, 4).
        Text label = Function.CreateGameObject<Text>("Label", parent);
        Assert.Equal(new Vector3(3f, 4f), label.transform.position);
        // The returned Text sits on an object named Label whose parent is named Copy.
        Text copy = Function.CreateCopiedGameObject<Text>("Copy", parent, null);
        Assert.Equal("Copy", copy.transform.parent.name);
        Assert.Equal("Label", copy.name);
        // The crate is copied from the resource at Test/Crate and placed at its parent's position.
        GameObject crate = Function.CreateCopiedGameObject("Crate", "Test/Crate", parent);
        Assert.Equal(new Vector3(3f, 4f), crate.transform.position);

        Assert.Equal(12, Function.STOI("12"));
        Assert.Equal(1.5f, Function.STOF("1.5"));
        // FloatToDigitString keeps two decimals here, 3.14159 giving 3.14.
        Assert.Equal("3.14", Function.FloatToDigitString(3.14159f, 2));
        // DistinguishLayerName matches the player's object against Player but not the fresh
        // parent.
        Assert.True(Function.DistinguishLayerName(Player.gameObject, "Player"));
        Assert.False(Function.DistinguishLayerName(parent, "Player"));
        Assert.False(Function.IsCurrentAnimationName(Player.animator, "Open"));

        Canvas canvas = Function.CreateGameObject<Canvas>("Canvas", null);
        canvas.planeDistance = 2f;
        // 54 pixels right of the 960 × 540 screen's centre is one world unit; with planeDistance 2
        // the canvas point is (2, 0).
        Assert.Equal(new Vector2(2f, 0f), Function.MousePositionToCanvasSpace(canvas, new Vector3(480f + 54f, 270f)));
        // At t = 0.25 the quadratic Bézier weights are 0.5625, 0.375 and 0.0625, giving x = 0.375
        // × 1 + 0.0625 × 2 = 0.5 and y = 0.375 × 2 = 0.75.
        Vector2 point = Function.GetPointOnQuadraticBezierCurve(new Vector2(0f, 0f), new Vector2(1f, 2f), new Vector2(2f, 0f), 0.25f, 2f);
        Assert.Equal(0.5f, point.x, 4);
        Assert.Equal(0.75f, point.y, 4);
    }
}
