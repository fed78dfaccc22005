/*
 * A block whose top slides between a raised and a sunken height each physics step. Its direction
 * comes from the static Ascending flag, which all instances share and which RedButtonTile flips
 * through ToggleState. The child meshes and the box collider move by the same offset, so what is
 * drawn matches what collides, and GetHeight reports the resulting top. Reset puts the flag and
 * the height back to raised, and SetShaderColor picks materials from whether a TileButton is
 * attached and from its Count.
 */
using UnityEngine;
using System.Collections.Generic;

public class DynamicBlockTile : Tile
{
    /// <summary>
    /// Heights are offsets from the raised top: 0 is raised and -0.9 is sunk. Rising moves twice
    /// Speed per step, so a full rise takes 23 steps (0.9 / 0.04, rounded up) and a full fall takes
    /// 45 (0.9 / 0.02).
    /// </summary>
    private const float Speed = 0.02f,
                        MaxHeight = 0.0f,
                        MinHeight = -0.9f;
    private float currentHeight;
    /// <summary>
    /// Static, so one toggle moves every DynamicBlockTile in the scene together.
    /// </summary>
    public static bool Ascending = true;

    private void FixedUpdate()
    {
        // While a TileButton is attached, the block holds its current offset.
        if (TileButton != null) return; // Pulled down with remote.

        // Move.
        if (Ascending)
            currentHeight += Speed * 2;
        else
            currentHeight -= Speed;
        
        // Clamp.
        currentHeight = Mathf.Clamp(currentHeight, MinHeight, MaxHeight);
        
        // Update transforms.
        foreach (Transform child in transform)
            child.localPosition = new Vector3(0, currentHeight + 0.45f, 0);

        // Update collider.
        var collider = this.gameObject.GetComponent<BoxCollider>();
        // The collider centre follows the mesh with the same +0.45 shift and keeps its x and z.
        collider.center = new Vector3(collider.center.x,
            currentHeight + 0.45f,
            collider.center.z);
    }

    public override char GetChar()
    {
        return 'j';
    }

    public static void ToggleState()
    {
        Ascending = !Ascending;
    }

    public override float GetHeight()
    {
        // Ranges from 0.1 when sunk (1.0 - 0.9) to 1.0 when raised.
        return 1.0f + currentHeight;
    }

    public override void Reset(List<Tile> tiles)
    {
        base.Reset(tiles);
        // This resets the shared flag, so any instance's Reset sends all of them back to rising.
        Ascending = true;
        currentHeight = MaxHeight;
    }

    public override void SetShaderColor()
    {
        if (Config.PhotoMode)
            return;

        // Without a TileButton the block uses the Tweak variant when movable; with one, a Count of
        // 0 selects the Invert block variant and the '#'-suffixed overlay materials.
        if (this.TileButton == null)
        {
            transform.FindChild("Block").GetComponent<Renderer>().material =
                Scene.MaterialStorage.GetTileMaterial(this.GetChar(), this.IsMovable ? MaterialStorage.MaterialVariant.Tweak : MaterialStorage.MaterialVariant.None);

            foreach (Transform child in transform.FindChild("Block"))
                if (child.gameObject.name == "SideOverlay")
                    child.GetComponent<Renderer>().material = Scene.MaterialStorage.Materials["SingleStripe"];
                else
                    child.GetComponent<Renderer>().material = Scene.MaterialStorage.Materials["DynamicTop"];
        }
        else
        {
            transform.FindChild("Block").GetComponent<Renderer>().material =
                Scene.MaterialStorage.GetTileMaterial(this.GetChar(), (this.TileButton.Count == 0) ? MaterialStorage.MaterialVariant.Invert : MaterialStorage.MaterialVariant.None);

            foreach (Transform child in transform.FindChild("Block"))
                if (child.gameObject.name == "SideOverlay")
                    child.GetComponent<Renderer>()
                        .material = Scene.MaterialStorage.Materials["SingleStripe" + ((this.TileButton.Count == 0) ? "#" : string.Empty)];
                else
                    child.GetComponent<Renderer>()
                        .material = Scene.MaterialStorage.Materials["DynamicTop" + ((this.TileButton.Count == 0) ? "#" : string.Empty)];
        }
    }
}
