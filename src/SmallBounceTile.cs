/*
 * A bouncy tile that gives each entering ball a fixed upward kick and pops its own child meshes
 * up; Update then sinks them back down each frame.
 */
using UnityEngine;

public class SmallBounceTile : Tile
{
    /// <summary>
    /// The children jump to 0.3 and fall 0.007 per frame, so they are back at 0 after about 43
    /// frames (0.3 / 0.007).
    /// </summary>
    private const float ImpulseMagnitude = 0.068f,
                        DisplacementHeight = 0.3f,
                        DescentSpeed = 0.007f;
    private float currentHeight;

    private void Update()
    {
        // Children are placed before the decrement, so they show the height from the previous
        // frame.
        foreach (Transform child in transform)
            child.localPosition = new Vector3(0, currentHeight, 0);

        currentHeight -= SmallBounceTile.DescentSpeed;
        currentHeight = Mathf.Clamp(currentHeight, 0f, DisplacementHeight);
    }

    public override float GetHeight()
    {
        return 0.1f;
    }

    public override char GetChar()
    {
        return 'b';
    }

    public override void BallEnter(Ball ball)
    {
        base.BallEnter(ball);
		ball.StandardizeVelocity();
        ball.Velocity += Vector3.up * SmallBounceTile.ImpulseMagnitude;
        Scene.AudioWafer.Play(AudioWafer.SoundType.SmallBounce);
        // The ball is treated as having left at once, so Tile's exit handling runs inside the
        // entry call.
        this.BallExit(ball);
        currentHeight = DisplacementHeight;
    }
}
