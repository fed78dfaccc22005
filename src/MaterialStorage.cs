using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The tiles' materials, loaded by name: the overlays by their own names, with a '#' twin for a
/// tile button that has none left, and one material per tile char and variant.
/// </summary>
public class MaterialStorage : MonoBehaviour
{
    public enum MaterialVariant
    {
        None,
        Tweak,
        Invert
    }

    private static readonly string[] OverlayNames =
    {
        "SingleStripe", "DynamicTop", "DoubleStripe", "ReverseTop", "RedTop", "RedBase",
        "TeleportTop", "TeleportBase", "YellowTop", "YellowBase"
    };

    public readonly Dictionary<string, Material> Materials = new Dictionary<string, Material>();

    private void Awake()
    {
        foreach (var name in OverlayNames)
        {
            Materials[name] = Resources.Load<Material>(name);
            Materials[name + "#"] = Resources.Load<Material>(name + "#");
        }
    }

    public Material GetTileMaterial(char tileChar, MaterialVariant variant)
    {
        var name = "Tile" + tileChar + variant;
        if (!Materials.ContainsKey(name))
            Materials[name] = Resources.Load<Material>(name);
        return Materials[name];
    }
}
