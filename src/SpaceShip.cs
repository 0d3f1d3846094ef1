/*
 * Ship NPC whose collision hook opens the repair panel.
 */
using UnityEngine;

public class SpaceShip : NpcController
{
    public SpaceShipPanel spaceShipRepairPanel;

    protected override void IsCollision()
    {
        spaceShipRepairPanel.gameObject.SetActive(true);
    }
}
