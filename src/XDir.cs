/*
 * Horizontal placement choice: left, middle or right.
 */
using UnityEngine;

public enum XDir
{
    Left,
    Middle,
    Right
}
