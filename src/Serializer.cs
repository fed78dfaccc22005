using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Reads a level into its string, one char a cell, and builds a tile from its char.
/// </summary>
public static class Serializer
{
    /// <summary>
    /// Turn and start chars in the order of their facing, a quarter turn each.
    /// </summary>
    private const string TurnChars = "cdfe",
                         StartChars = "{[}]";
    private static readonly Dictionary<char, System.Type> TileTypes = new Dictionary<char, System.Type>
    {
        { 'a', typeof(SimpleTile) }, { 'b', typeof(SmallBounceTile) }, { 'c', typeof(TurnTile) },
        { 'd', typeof(TurnTile) }, { 'e', typeof(TurnTile) }, { 'f', typeof(TurnTile) },
        { 'g', typeof(StaticBlockTile) }, { 'h', typeof(StaticHalfBlockTile) }, { 'i', typeof(RedButtonTile) },
        { 'j', typeof(DynamicBlockTile) }, { 'k', typeof(TeleportTile) }, { 'l', typeof(YellowButtonTile) },
        { 'n', typeof(DynamicReverseBlockTile) }, { '!', typeof(FinishTile) }, { '{', typeof(StartTile) },
        { '[', typeof(StartTile) }, { '}', typeof(StartTile) }, { ']', typeof(StartTile) }
    };

    /// <summary>
    /// The chars of the level's tiles in board order, upper case where movable.
    /// </summary>
    public static string GetStringFromLevel(GameObject level)
    {
        var tiles = new List<Tile>();
        foreach (Transform child in level.transform)
            if (child.GetComponent<Tile>() != null)
                tiles.Add(child.GetComponent<Tile>());

        var chars = new char[tiles.Count];
        foreach (var tile in tiles)
        {
            var position = tile.transform.localPosition;
            chars[Mathf.RoundToInt(position.z) * 10 + Mathf.RoundToInt(position.x)] =
                tile.IsMovable ? char.ToUpper(tile.GetChar()) : tile.GetChar();
        }
        return new string(chars);
    }

    /// <summary>
    /// Builds the tile of a char as its prefab holds it; an upper-case char is a movable tile.
    /// </summary>
    public static Tile CreateTile(char tileChar)
    {
        var lower = char.ToLower(tileChar);
        var tileObject = new GameObject("Tile");
        tileObject.transform.localRotation = Quaternion.Euler(0, 90 * Mathf.Max(0, TurnChars.IndexOf(lower), StartChars.IndexOf(lower)), 0);
        tileObject.AddComponent<BoxCollider>();

        var block = AddRenderer("Block", tileObject.transform);
        AddRenderer("SideOverlay", block);
        AddRenderer("TopOverlay", block);
        AddRenderer("TopOverlay", tileObject.transform);
        AddRenderer("BaseOverlay", tileObject.transform);

        var tile = (Tile)tileObject.AddComponent(TileTypes[lower]);
        tile.IsMovable = char.IsUpper(tileChar);
        return tile;
    }

    private static Transform AddRenderer(string name, Transform parent)
    {
        var child = new GameObject(name);
        child.AddComponent<Renderer>();
        child.transform.SetParent(parent);
        return child.transform;
    }
}
