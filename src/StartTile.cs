/*
 * A launch tile that pushes a ball along the tile's facing until the ball leaves with real
 * horizontal speed. After that it ignores balls until Reset. Its char encodes the facing as one of
 * four bracket chars, one per 90-degree rotation.
 */
using UnityEngine;

public class StartTile : Tile
{ 
	/// <summary>
	/// With a push of 0.008 per step, a ball starting at rest along the facing is at 0.064 after 8
	/// pushes. It passes the 0.066 cap on the ninth push and is scaled back on the next call.
	/// </summary>
	private const float AccelerationMagnitude = 0.008f,
                        MaximumVelocity = 0.066f;
    /// <summary>
    /// Cleared in BallExit once a ball departs with speed, and set again only by Reset.
    /// </summary>
    private bool interact = true;

    public override float GetHeight()
    {
        return 0.1f;
    }

    public override char GetChar()
    {
        // The yaw is rounded to whole degrees, so 89.6 maps to '['. Any value that does not round
        // to 0, 90, 180 or 270 throws.
        int angle = Mathf.RoundToInt(transform.rotation.eulerAngles.y);
        switch (angle)
        {
            case 0:
                return '{';
            case 90:
                return '[';
            case 180:
                return '}';
            case 270:
                return ']';
            default:
                throw new UnityException("Rotation not normalized.");
        }
    }

    public override void BallEnter(Ball ball)
    {
        base.BallEnter(ball);

        // Once a ball has left us, don't interact with the ball.
        if (!interact)
            return;

        Scene.AudioWafer.Play(AudioWafer.SoundType.StartTile);
    }

    public override void BallStay(Ball ball)
    {
        // Once a ball has left us, don't interact with the ball.
        if (!interact)
            return;

        // Unlike BallEnter, this skips base.BallStay entirely once interaction is off.
        base.BallStay(ball);

        if (ball.Velocity.magnitude > MaximumVelocity)
        {
            ball.Velocity = ball.Velocity.normalized * MaximumVelocity;
            // Returning after the clamp means no push is added on that step.
            return;
        }

        // Accelerate in the proper direction.
        float rotation = this.transform.localRotation.eulerAngles.y * Mathf.Deg2Rad;
        // Facing 0 pushes along +x; facing 90 gives (cos, -sin) = (0, -1), a push along -z.
        var vector = new Vector3(Mathf.Cos(rotation) * AccelerationMagnitude,
                 0,
                 -1 * Mathf.Sin(rotation) * AccelerationMagnitude);

        ball.Velocity += vector;
    }

    public override void BallExit(Ball ball)
    {
        base.BallExit(ball);
        ball.StandardizeVelocity();
        const float precision = 0.005f;

        // 0.005f is a constant determined through inspection.
        if (Mathf.Abs(ball.Velocity.x) > precision ||
           Mathf.Abs(ball.Velocity.z) > precision)
            interact = false;
    }

    public override void Reset(System.Collections.Generic.List<Tile> tiles)
    {
        base.Reset(tiles);
        interact = true;
    }
}
