/*
 * Plain floor tile with a surface height of 0.1 and char 'a'.
 */
using UnityEngine;

public class SimpleTile : Tile
{
    public override float GetHeight()
    {
        return 0.1f;
    }

    public override char GetChar()
    {
        return 'a';
    }
}
