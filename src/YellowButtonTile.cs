/*
 * A pressable tile that flips the shared TeleportTile active flag each time a ball enters,
 * lowering its top and playing a sound. It lifts the top again when the ball leaves. Reset raises
 * the top, and SetShaderColor chooses materials by TileButton presence and Count, using yellow
 * overlays.
 */
using UnityEngine;

public class YellowButtonTile : Tile
{
    /// <summary>
    /// Local heights of the top overlay: 0.201 when raised and 0.1011 when pressed.
    /// </summary>
    private const float MaxHeight = 0.200f + 0.0010f;
    private const float MinHeight = 0.100f + 0.0011f;
    private bool pressed;
    private Transform buttonTopTransform;

    public override float GetHeight()
    {
        return 0.1f;
    }

    public override char GetChar()
    {
        return 'l';
    }

    public override void BallEnter(Ball ball)
    {
        base.BallEnter(ball);
        // Each entry flips all teleports. TeleportTile.Reset turns them on, so the first press
        // after a reset switches them off.
        TeleportTile.ToggleState();
        pressed = true;
        UpdateTop();
        Scene.AudioWafer.Play(AudioWafer.SoundType.YellowButton);
    }

    public override void BallExit(Ball ball)
    {
        base.BallExit(ball);
        // pressed is a single flag rather than a count, so any exit raises the top.
        pressed = false;
        UpdateTop();
    }

    public override void Reset(System.Collections.Generic.List<Tile> tiles)
    {
        base.Reset(tiles);
        pressed = false;
        UpdateTop();
    }

    private void UpdateTop()
    {
        var height = (pressed)
                        ? YellowButtonTile.MinHeight
                        : YellowButtonTile.MaxHeight;

        // The overlay is looked up on first use and cached, so Reset, BallEnter or BallExit may
        // run first.
        if (buttonTopTransform == null)
            buttonTopTransform = this.transform.FindChild("TopOverlay");

        buttonTopTransform.localPosition = new Vector3(buttonTopTransform.localPosition.x,
             height,
             buttonTopTransform.localPosition.z);
    }

    public override void SetShaderColor()
    {
        if (Config.PhotoMode)
            return;

        // Clean.
        if (this.TileButton == null)
        {
            // With no TileButton, the block uses the Tweak variant when movable. With one, a Count
            // of 0 picks the Invert block variant and the '#' overlays.
            transform.FindChild("Block").GetComponent<Renderer>().material =
                Scene.MaterialStorage.GetTileMaterial(this.GetChar(), this.IsMovable ? MaterialStorage.MaterialVariant.Tweak : MaterialStorage.MaterialVariant.None);
            transform.FindChild("TopOverlay").GetComponent<Renderer>().material = Scene.MaterialStorage.Materials["YellowTop"];
            transform.FindChild("BaseOverlay").GetComponent<Renderer>().material = Scene.MaterialStorage.Materials["YellowBase"];
        }
        else {
            transform.FindChild("Block").GetComponent<Renderer>().material =
                Scene.MaterialStorage.GetTileMaterial(this.GetChar(), (this.TileButton.Count == 0) ? MaterialStorage.MaterialVariant.Invert : MaterialStorage.MaterialVariant.None);

            if (this.TileButton.Count == 0)
            {
                transform.FindChild("TopOverlay").GetComponent<Renderer>().material = Scene.MaterialStorage.Materials["YellowTop#"];
                transform.FindChild("BaseOverlay").GetComponent<Renderer>().material = Scene.MaterialStorage.Materials["YellowBase#"];
            }
            else {
                transform.FindChild("TopOverlay").GetComponent<Renderer>().material = Scene.MaterialStorage.Materials["YellowTop"];
                transform.FindChild("BaseOverlay").GetComponent<Renderer>().material = Scene.MaterialStorage.Materials["YellowBase"];
            }
        }
    }
}
