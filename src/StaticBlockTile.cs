/*
 * Full-height solid block with its surface at 1.0 and char 'g'.
 */
using UnityEngine;

public class StaticBlockTile : Tile
{
    public override float GetHeight()
    {
        return 1.0f;
    }

    public override char GetChar()
    {
        return 'g';
    }
}
