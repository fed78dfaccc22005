/*
 * A curved tile that carries a flat-rolling ball around a pivot corner. On entry it checks whether
 * the ball arrives along one of two directions tied to the tile's rotation. If it does, BallStay
 * steps the ball around the pivot by a fixed angle per call, and BallExit hands the ball a
 * velocity pointing 90 degrees from where it came in. BallEnter sets the pivot and the ball's
 * polar angle and angular velocity, and these must be in place before BallStay runs. Bouncing
 * balls are left alone.
 */
using UnityEngine;

public class TurnTile : Tile
{
    /// <summary>
    /// Vertical speed above this counts as a bounce.
    /// </summary>
    private const float BounceThreshold = 0.003f;
    /// <summary>
    /// Pivot offset from the tile's position, shared by every ball on the tile and recomputed on
    /// each entry.
    /// </summary>
    private Vector3 pole;

    public override float GetHeight()
    {
        return 0.1f;
    }

    public override char GetChar()
    {
        // The yaw is rounded to whole degrees; any value that does not round to 0, 90, 180 or 270
        // throws.
        int angle = Mathf.RoundToInt(transform.rotation.eulerAngles.y);
        switch (angle)
        {
            case 0:
                return 'c';
            case 90:
                return 'd';
            case 180:
                return 'f';
            case 270:
                return 'e';
            default:
                throw new UnityException("Rotation not normalized.");
        }
    }

    public override void BallEnter(Ball ball)
    {
        base.BallEnter(ball);

        // Ignore bounces.
        if (Mathf.Abs(ball.Velocity.y) > BounceThreshold)
        {
            ball.InTurnableDirection = false;
            return;
        }

        // Determine transitions.
        float rotation = this.transform.localRotation.eulerAngles.y * Mathf.Deg2Rad;
        // At rotation 0, tile is (1, 0, 0) and tileNormal = tile x up = (0, 0, 1).
        Vector3 tile = new Vector3(Mathf.Cos(rotation),
                0,
                Mathf.Sin(-rotation));
        Vector3 tileNormal = Vector3.Cross(tile, Vector3.up);

        // Unit-circle our angles to make computations easier.
        var normAngleA = NormalizeAngle(Mathf.Atan2(tile.z, tile.x));
        var normAngleB = NormalizeAngle(Mathf.Atan2(tileNormal.z, tileNormal.x));
        var normAngleV = NormalizeAngle(Mathf.Atan2(ball.Velocity.z, ball.Velocity.x));

        // Determine all appropriate variables.
        pole = -0.5f * tile + -0.5f * tileNormal;
        Vector3 relativeToPole = ball.transform.localPosition - (pole + transform.localPosition);
        ball.PolarAngle = Mathf.Atan2(relativeToPole.z, relativeToPole.x);
        // Speed divided by the radius (half the tile's x scale) gives radians per BallStay call;
        // speed 0.066 on a scale-1 tile gives 0.132.
        ball.AngularVelocity = ball.Velocity.magnitude / (transform.localScale.x * 0.5f);

        // Coming in headed towards the end is acceptable.
        if (Mathf.Abs(normAngleV - normAngleA) < 0.001f)
        {
            ball.SavedVelocity = -1 * tileNormal * ball.Velocity.magnitude;
            ball.InTurnableDirection = true;
            ball.AngularVelocity *= -1;
            Scene.AudioWafer.Play(AudioWafer.SoundType.Turn);
        }
        else if (Mathf.Abs(normAngleV - normAngleB) < 0.001f)
        {
            ball.SavedVelocity = -1 * tile * ball.Velocity.magnitude;
            ball.InTurnableDirection = true;
            Scene.AudioWafer.Play(AudioWafer.SoundType.Turn);
        }
    }

    public override void BallStay(Ball ball)
    {
        base.BallStay(ball);

        // Ignore bounces.
        if (!ball.InTurnableDirection || !ball.RolledIn) return;

        // Get right behind that ball and push.
        ball.Velocity = Vector3.zero;

        // Circle speed computation.
        ball.PolarAngle += ball.AngularVelocity;

        // Position the ball based on the angle.
        PlaceBallAtPolarCoords(ball);
    }

    public override void BallExit(Ball ball)
    {
        // Reinstate velocity if we're still turning.
        if (ball.InTurnableDirection && ball.RolledIn)
        {
            ball.Velocity = ball.SavedVelocity;
            ball.AngularVelocity = 0;
        }

        ball.InTurnableDirection = false;

        base.BallExit(ball);
    }

    private void PlaceBallAtPolarCoords(Ball ball)
    {
        // The x and z land on a circle of radius half the tile's x scale around the pivot.
        ball.transform.localPosition = transform.localPosition + pole +
            new Vector3(transform.localScale.x * 0.5f * Mathf.Cos(ball.PolarAngle),
                ball.transform.localPosition.y,
                transform.localScale.x * 0.5f * Mathf.Sin(ball.PolarAngle));
    }

    private float NormalizeAngle(float angle)
    {
        // C# % keeps the sign, so -π/2 stays negative and gets 2π added, giving 3π/2. An angle of
        // 0 also becomes 2π, so both sides of a comparison land in the same range.
        angle = angle % (2 * Mathf.PI);
        if (angle < 0.001f)
            angle += 2 * Mathf.PI;
        return angle;
    }
}
