using UnityEngine;

/// <summary>
/// Holds a tile the player may place, and how many of it are left.
/// </summary>
public class TileButton : MonoBehaviour
{
    public int Count;
    public Tile Tile;
}
