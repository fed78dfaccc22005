/*
 * A block that steps through three heights, 0, 0.4 and 0.9, driven by the static State index that
 * every instance shares and that RedButtonTile advances with ToggleState. Each physics step moves
 * the block toward Heights[State] and clamps it there so it never overshoots. The child meshes and
 * the box collider are then shifted by the same offset. GetHeight exposes the current top, Reset
 * returns the shared state and the height to the lowest step, and SetShaderColor chooses materials
 * by TileButton presence and Count.
 */
using UnityEngine;

public class DynamicReverseBlockTile : Tile
{
    /// <summary>
    /// Rising adds twice this per step and falling subtracts it once. From 0.4 to 0.9 takes 13
    /// rising steps (0.5 / 0.04, rounded up); from 0.9 back to 0 takes 45 falling steps.
    /// </summary>
    private const float Speed = 0.02f;
    private static readonly float[] Heights = { 0f, 0.4f, 0.9f };
    /// <summary>
    /// Index into Heights; ToggleState cycles it 0, 1, 2, 0.
    /// </summary>
    public static int State = 0;
    private float currentHeight;

    private void FixedUpdate()
    {
        // While a TileButton is attached, the block holds its height.
        if (TileButton != null) return; // Pulled down with remote.

        // Determine sign of change.
        var desired = Heights[State];
        if (currentHeight < desired)
        {
            currentHeight += Speed * 2;
            // Using currentHeight as the lower bound only caps the value at desired, so a rise
            // that reaches 0.92 stops at 0.9.
            currentHeight = Mathf.Clamp(currentHeight, currentHeight, desired);
        }
        else
        {
            // Equal heights also land here; the clamp to desired undoes the step down, so a
            // settled block stays where it is.
            currentHeight -= Speed;
            currentHeight = Mathf.Clamp(currentHeight, desired, currentHeight);
        }

        // Update heights.
        foreach (Transform child in transform)
            child.localPosition = new Vector3(0, currentHeight - 0.45f, 0);

        // Update collider.
        var collider = this.gameObject.GetComponent<BoxCollider>();
        // The collider centre tracks the mesh with the same -0.45 shift.
        collider.center = new Vector3(collider.center.x, currentHeight - 0.45f, collider.center.z);
    }

    public override char GetChar()
    {
        return 'n';
    }

    public static void ToggleState()
    {
        // The modulo keeps the index in range, so a toggle from 2 wraps to 0.
        State = (State + 1) % Heights.Length;
    }

    public override float GetHeight()
    {
        return 0 + currentHeight;
    }

    public override void Reset(System.Collections.Generic.List<Tile> tiles)
    {
        base.Reset(tiles);
        // This resets the shared index, so any instance's Reset lowers all of them.
        State = 0;
        currentHeight = Heights[0];
    }

    public override void SetShaderColor()
    {
        if (Config.PhotoMode)
            return;

        // Same material scheme as DynamicBlockTile, but with DoubleStripe and ReverseTop overlays.
        if (this.TileButton == null)
        {
            transform.FindChild("Block").GetComponent<Renderer>().material =
                Scene.MaterialStorage.GetTileMaterial(this.GetChar(), this.IsMovable ? MaterialStorage.MaterialVariant.Tweak : MaterialStorage.MaterialVariant.None);

            foreach (Transform child in transform.FindChild("Block"))
                if (child.gameObject.name == "SideOverlay")
                    child.GetComponent<Renderer>().material = Scene.MaterialStorage.Materials["DoubleStripe"];
                else
                    child.GetComponent<Renderer>().material = Scene.MaterialStorage.Materials["ReverseTop"];
        }
        else {
            transform.FindChild("Block").GetComponent<Renderer>().material =
                Scene.MaterialStorage.GetTileMaterial(this.GetChar(), (this.TileButton.Count == 0) ? MaterialStorage.MaterialVariant.Invert : MaterialStorage.MaterialVariant.None);

            foreach (Transform child in transform.FindChild("Block"))
                if (child.gameObject.name == "SideOverlay")
                    child.GetComponent<Renderer>()
                        .material = Scene.MaterialStorage.Materials["DoubleStripe" + ((this.TileButton.Count == 0) ? "#" : string.Empty)];
                else
                    child.GetComponent<Renderer>()
                        .material = Scene.MaterialStorage.Materials["ReverseTop" + ((this.TileButton.Count == 0) ? "#" : string.Empty)];
        }
    }
}
