using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// A cell of the board: what it does to a ball that comes in, stays and leaves.
/// </summary>
public abstract class Tile : MonoBehaviour
{
    public SceneManager Scene { get; private set; }
    /// <summary>
    /// The button that holds this tile, or null for a tile of the level.
    /// </summary>
    public TileButton TileButton;
    /// <summary>
    /// Placed by the player; its char is upper case in the level string.
    /// </summary>
    public bool IsMovable;

    public virtual void Initialize(SceneManager scene)
    {
        Scene = scene;
    }

    /// <summary>
    /// The height of the tile's top, which the ball rolls on.
    /// </summary>
    public abstract float GetHeight();

    public abstract char GetChar();

    /// <summary>
    /// Marks whether the ball came in rolling, not in the air or bouncing.
    /// </summary>
    public virtual void BallEnter(Ball ball)
    {
        ball.RolledIn = ball.VerticalBounce == 0 && ball.Velocity.y == 0;
    }

    public virtual void BallStay(Ball ball)
    {
    }

    public virtual void BallExit(Ball ball)
    {
        ball.RolledIn = false;
    }

    public virtual void Reset(List<Tile> tiles)
    {
    }

    public virtual void SetShaderColor()
    {
        if (Config.PhotoMode)
            return;

        var variant = (this.TileButton == null)
            ? (this.IsMovable ? MaterialStorage.MaterialVariant.Tweak : MaterialStorage.MaterialVariant.None)
            : ((this.TileButton.Count == 0) ? MaterialStorage.MaterialVariant.Invert : MaterialStorage.MaterialVariant.None);
        transform.FindChild("Block").GetComponent<Renderer>().material = Scene.MaterialStorage.GetTileMaterial(this.GetChar(), variant);
    }
}
