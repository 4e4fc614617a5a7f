/*
 * Holds one collision result: player, distance, size and index.
 */
using UnityEngine;

public struct ColResult
{
    public int playerID;
    public int distance;
    public int size;
    public int index;
}
