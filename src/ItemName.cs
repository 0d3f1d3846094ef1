/*
 * Item kinds. Their ordinals index the sprite lists, and NONE means no selection.
 */
using UnityEngine;

public enum ItemName
{
    PAPER,
    CAN,
    BOLT,
    GEAR,
    PIPE,
    ENGINE,
    CHAIN,
    NONE
}
