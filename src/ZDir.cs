/*
 * Depth placement choice: front, middle or back.
 */
using UnityEngine;

public enum ZDir
{
    Front,
    Middle,
    Back
}
