/*
 * NPC whose collision hook opens the junk shop panel and resets it to the player's current
 * inventory.
 */
using UnityEngine;

public class JunkShopKeeper : NpcController
{
    public JunkShopPanel junkShopPanel;

    protected override void IsCollision()
    {
        junkShopPanel.gameObject.SetActive(true);
        junkShopPanel.Init();
    }
}
