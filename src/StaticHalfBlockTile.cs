/*
 * Half-height solid block with its surface at 0.58 and char 'h'.
 */
using UnityEngine;

public class StaticHalfBlockTile : Tile
{
    public override float GetHeight()
    {
        return 0.580f;
    }

    public override char GetChar()
    {
        return 'h';
    }
}
