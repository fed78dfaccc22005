/*
 * A tile that, while the static isActive flag is on, moves a ball sitting near its centre to the x
 * and z of a partner teleport tile found in Reset. YellowButtonTile flips the flag for all
 * teleports at once through ToggleState. Each tile's Update fades two overlay shader values:
 * _EffectAmount goes toward 0 and _Brightness toward 0.8 while active, and the reverse while
 * inactive. The ball's TargetTeleportTile records where it was sent, so the partner does not send
 * it straight back. Initialize must run before Update, because Update writes to the overlays that
 * Initialize caches.
 */
using UnityEngine;

public class TeleportTile : Tile
{
    /// <summary>
    /// Per-frame fade rates and ranges. While active, _EffectAmount falls from 1 to 0 in about 34
    /// frames (1 / 0.03) and brightness climbs from 0.6 to 0.8 in 40 frames (0.2 / 0.005).
    /// </summary>
    private const float MonochromeSpeed = 0.030f,
                        BrightnessSpeed = 0.0050f,
                        ActivationDistance = 0.11f,
                        MaxMonochrome = 1f,
                        MinMonochrome = 0f,
                        MaxBrightness = 0.8f,
                        MinBrightness = 0.6f;
    /// <summary>
    /// Static, so every teleport tile shares one on/off state, and every Reset turns it back on.
    /// </summary>
    private static bool isActive;
    private float currentMonochrome,
                  currentBrightness;
    /// <summary>
    /// Added to the shader brightness each frame. SetShaderColor sets it to -0.15 for movable
    /// tiles, so a movable tile at full brightness sends 0.65.
    /// </summary>
    private float brightnessModifier = 0f;
    /// <summary>
    /// The first other 'k' tile in the Reset list. With tiles A, B and C in that order, A pairs
    /// with B, but B and C both pair with A.
    /// </summary>
    private TeleportTile otherTeleportTile;
    private GameObject baseOverlay,
                       topOverlay;
        

    public override void Initialize(SceneManager scene)
    {
        base.Initialize(scene);

        // Grab these locally for performance reasons.
        baseOverlay = base.gameObject.ChildAt("BaseOverlay");
        topOverlay = base.gameObject.ChildAt("TopOverlay");

        // Reset our state.
        ResetValues();
    }

    private void Update()
    {
        // Update our monochrome shader.
        if (isActive)
            currentBrightness += BrightnessSpeed;
        else
            currentBrightness -= BrightnessSpeed;
        
        if (isActive)
            currentMonochrome -= MonochromeSpeed;
        else
            currentMonochrome += MonochromeSpeed;

        currentBrightness = Mathf.Clamp(currentBrightness, MinBrightness, MaxBrightness);
        currentMonochrome = Mathf.Clamp(currentMonochrome, MinMonochrome, MaxMonochrome);

        baseOverlay.GetComponent<Renderer>().material.SetFloat("_EffectAmount", currentMonochrome);
        topOverlay.GetComponent<Renderer>().material.SetFloat("_EffectAmount", currentMonochrome);
        baseOverlay.GetComponent<Renderer>().material.SetFloat("_Brightness", currentBrightness+brightnessModifier);
        topOverlay.GetComponent<Renderer>().material.SetFloat("_Brightness", currentBrightness+brightnessModifier);
    }

    public override float GetHeight()
    {
        return 0.1f;
    }

    public override char GetChar()
    {
        return 'k';
    }

    public override void BallEnter(Ball ball)
    {
        base.BallEnter(ball);
        
        // The sound plays only for a rolled-in ball that arrives while teleporting is possible and
        // that was not just sent here.
        if (otherTeleportTile != null && ball.RolledIn && isActive && ball.TargetTeleportTile == null)
            Scene.AudioWafer.Play(AudioWafer.SoundType.Teleport);
    }

    public override void BallStay(Ball ball)
    {
        base.BallStay(ball);

        // Instant fail conditions:
        // +  We aren't active.
        // +  We don't have another teleport tile to check.
        if (!isActive || otherTeleportTile == null)
            return;

        // Determine radius of the ball.
        var ballRadius = ball.transform.localScale.x / 2f;

        // Check activation distance with radius.
        if (Vector3.Distance(ball.transform.localPosition, this.transform.localPosition) < ballRadius + ActivationDistance && ball.TargetTeleportTile != this)
            if (ball.Velocity.y < 0.003f)
            {
                // Teleport ball.
                ball.TargetTeleportTile = otherTeleportTile;
                // Only x and z change; the ball keeps its height.
                ball.transform.localPosition = new Vector3(otherTeleportTile.transform.localPosition.x,
                    ball.transform.localPosition.y, otherTeleportTile.transform.localPosition.z);
            }
    }

    public override void BallExit(Ball ball)
    {
        base.BallExit(ball);

        // Clearing the target lets a later pass over a tile teleport the ball again.
        if (isActive)
            ball.TargetTeleportTile = null;
    }

    public override void Reset(System.Collections.Generic.List<Tile> tiles)
    {
        base.Reset(tiles);
        ResetValues();

        // Try to find another teleport tile as soon as possible.
        otherTeleportTile = null;
        // The list is scanned in order and the first match wins. With no other 'k' tile, the
        // partner stays null and BallStay does nothing.
        foreach (Tile tile in tiles)
            if (tile.GetChar() == 'k' && tile != this) // Find a teleport tile that's not us.
            {
                otherTeleportTile = (TeleportTile) tile;
                break;
            }
    }

    public static void ToggleState()
    {
        isActive = !isActive;
    }

    public override void SetShaderColor()
    {
        if (Config.PhotoMode)
            return;

        if (this.TileButton == null)
        {
            transform.FindChild("Block").GetComponent<Renderer>().material =
                Scene.MaterialStorage.GetTileMaterial(this.GetChar(), this.IsMovable ? MaterialStorage.MaterialVariant.Tweak : MaterialStorage.MaterialVariant.None);
            transform.FindChild("TopOverlay").GetComponent<Renderer>().material = Scene.MaterialStorage.Materials["TeleportTop"];
            transform.FindChild("BaseOverlay").GetComponent<Renderer>().material = Scene.MaterialStorage.Materials["TeleportBase"];
        }
        else
        {
            transform.FindChild("Block").GetComponent<Renderer>().material =
                Scene.MaterialStorage.GetTileMaterial(this.GetChar(), (this.TileButton.Count == 0) ? MaterialStorage.MaterialVariant.Invert : MaterialStorage.MaterialVariant.None);

            if (this.TileButton.Count == 0)
            {
                transform.FindChild("TopOverlay").GetComponent<Renderer>().material = Scene.MaterialStorage.Materials["TeleportTop#"];
                transform.FindChild("BaseOverlay").GetComponent<Renderer>().material = Scene.MaterialStorage.Materials["TeleportBase#"];
            }
            else {
                transform.FindChild("TopOverlay").GetComponent<Renderer>().material = Scene.MaterialStorage.Materials["TeleportTop"];
                transform.FindChild("BaseOverlay").GetComponent<Renderer>().material = Scene.MaterialStorage.Materials["TeleportBase"];
            }
        }

        if (IsMovable)
            brightnessModifier = -0.15F;
        else
            brightnessModifier = 0F;
    }

    private void ResetValues()
    {
        // Monochrome 0 and brightness 0.8 are where the active fade ends, which matches isActive =
        // true, so no fade plays after a reset.
        currentMonochrome = MinMonochrome;
        currentBrightness = MaxBrightness;
        isActive = true;
    }
}
