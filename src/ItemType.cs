/*
 * Broad item categories: junk, part, unit, or none.
 */
using UnityEngine;

public enum ItemType
{
    JUNK,
    PART,
    UNIT,
    NONE
}
