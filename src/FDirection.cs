/*
 * Four facing directions, listed clockwise starting from up.
 */
using UnityEngine;

public enum FDirection
{
    Up,
    Right,
    Down,
    Left
}
