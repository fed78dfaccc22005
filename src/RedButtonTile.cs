/*
 * A pressable tile that reacts each time a ball enters: it advances the shared state of
 * DynamicBlockTile and DynamicReverseBlockTile, lowers its top and plays sounds. It raises its top
 * again when the ball leaves. Block sounds play only when the current level string contains that
 * block's char ('j' or 'n'), compared after lower-casing. Reset lifts the top, and SetShaderColor
 * chooses block and overlay materials by TileButton presence and Count.
 */
using UnityEngine;

public class RedButtonTile : Tile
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
        return 'i';
    }

    public override void BallEnter(Ball ball)
    {
        base.BallEnter(ball);
        // The toggles run on every entry, so two entries put DynamicBlockTile back where it was
        // and advance DynamicReverseBlockTile two steps.
        DynamicBlockTile.ToggleState();
        DynamicReverseBlockTile.ToggleState();
        pressed = true;
        UpdateTop();
        Scene.AudioWafer.Play(AudioWafer.SoundType.RedButton);

        // Ascending is read after the toggle above, so the sound matches the new direction.
        if (Scene.Level.CurrentLevelString.ToLower().Contains("j"))
            Scene.AudioWafer.Play(DynamicBlockTile.Ascending ? AudioWafer.SoundType.DynamicBlockUp : AudioWafer.SoundType.DynamicBlockDown);

        // After the toggle, State 0 means the blocks have cycled back to the lowest height and
        // play the down sound; States 1 and 2 both play DynamicBlockUp.
        if (Scene.Level.CurrentLevelString.ToLower().Contains("n"))
            Scene.AudioWafer.Play(DynamicReverseBlockTile.State == 0 ? AudioWafer.SoundType.DynamicReverseBlockDown : AudioWafer.SoundType.DynamicBlockUp);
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

    public override void SetShaderColor()
    {
        if (Config.PhotoMode)
            return;

        // Without a TileButton the block uses the Tweak variant when movable; with one, a Count of
        // 0 selects the Invert block variant and the '#' overlay materials.
        if (this.TileButton == null)
        {
            transform.FindChild("Block").GetComponent<Renderer>().material =
                Scene.MaterialStorage.GetTileMaterial(this.GetChar(), this.IsMovable ? MaterialStorage.MaterialVariant.Tweak : MaterialStorage.MaterialVariant.None);
            transform.FindChild("TopOverlay").GetComponent<Renderer>().material = Scene.MaterialStorage.Materials["RedTop"];
            transform.FindChild("BaseOverlay").GetComponent<Renderer>().material = Scene.MaterialStorage.Materials["RedBase"];
        }
        else {
            transform.FindChild("Block").GetComponent<Renderer>().material =
                Scene.MaterialStorage.GetTileMaterial(this.GetChar(), (this.TileButton.Count == 0) ? MaterialStorage.MaterialVariant.Invert : MaterialStorage.MaterialVariant.None);

            if (this.TileButton.Count == 0)
            {
                transform.FindChild("TopOverlay").GetComponent<Renderer>().material = Scene.MaterialStorage.Materials["RedTop#"];
                transform.FindChild("BaseOverlay").GetComponent<Renderer>().material = Scene.MaterialStorage.Materials["RedBase#"];
            }
            else {
                transform.FindChild("TopOverlay").GetComponent<Renderer>().material = Scene.MaterialStorage.Materials["RedTop"];
                transform.FindChild("BaseOverlay").GetComponent<Renderer>().material = Scene.MaterialStorage.Materials["RedBase"];
            }
        }
    }

    private void UpdateTop()
    {
        var height = (pressed)
                        ? MinHeight
                        : MaxHeight;

        // The overlay is looked up on first use and cached, so UpdateTop works whichever of Reset,
        // BallEnter or BallExit runs first.
        if (buttonTopTransform == null)
            buttonTopTransform = this.transform.FindChild("TopOverlay");

        buttonTopTransform.localPosition = new Vector3(buttonTopTransform.localPosition.x,
             height,
             buttonTopTransform.localPosition.z);
    }
}
