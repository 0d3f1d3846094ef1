/*
 * Rectangle set by two corner transforms whose positions are read at each check, so moving them
 * moves the zone. Points on the edge count as inside, and leftTop must lie up and left of
 * rightBottom or nothing matches.
 */
using UnityEngine;

[System.Serializable]
public class ZenLimitZone
{
    public Transform leftTop;
    public Transform rightBottom;

    public bool IsInnerLimit(Vector3 pos)
    {
        if (pos.x <= rightBottom.position.x &&
            pos.x >= leftTop.position.x &&
            pos.y >= rightBottom.position.y &&
            pos.y <= leftTop.position.y)
            return true;
        return false;
    }
}
