/*
 * Vertical placement choice: top, middle or bottom.
 */
using UnityEngine;

public enum YDir
{
    Top,
    Middle,
    Bottom
}
