using UnityEngine;

/// <summary>
/// A ball of the run: rolls on without friction, falls onto the tiles and bounces, and tells the
/// tile under its centre when it comes in, each step while it stays, and when it leaves.
/// </summary>
public class Ball : MonoBehaviour
{
    private const float Size = 0.5f,
                        Gravity = 0.004f,
                        // A landing bounces back with this part of its speed, until that is less
                        // than MinimumBounce.
                        Restitution = 0.5f,
                        MinimumBounce = 0.01f,
                        // A tile whose top stands higher than this above the ball's bottom turns
                        // it back.
                        StepHeight = 0.15f;
    public Vector3 Velocity,
                   SavedVelocity;
    public float PolarAngle,
                 AngularVelocity;
    public bool InTurnableDirection,
                RolledIn;
    /// <summary>
    /// The upward speed of the last bounce; above 0 while the ball bounces.
    /// </summary>
    public float VerticalBounce;
    /// <summary>
    /// The teleport tile that the ball was sent to.
    /// </summary>
    public TeleportTile TargetTeleportTile;
    private Tile tile;

    private void Awake()
    {
        transform.localScale = new Vector3(Size, Size, Size);
    }

    private void FixedUpdate()
    {
        var level = transform.parent.GetComponent<Level>();
        var position = transform.localPosition;
        var radius = Size / 2;

        // Roll on, unless the tile ahead stands too high.
        var flat = new Vector3(Velocity.x, 0, Velocity.z);
        var ahead = level.TileAt(position + flat + flat.normalized * radius);
        if (ahead != null && ahead.GetHeight() > position.y - radius + StepHeight)
            Velocity = new Vector3(-Velocity.x, Velocity.y, -Velocity.z);
        else
            position += flat;

        // Fall onto the top of the tile under the ball, and bounce.
        var under = level.TileAt(position);
        var floor = (under == null) ? float.NegativeInfinity : under.GetHeight() + radius;
        if (position.y > floor || Velocity.y > 0)
        {
            Velocity.y -= Gravity;
            position.y += Velocity.y;
            if (position.y <= floor)
            {
                position.y = floor;
                VerticalBounce = -Velocity.y * Restitution;
                if (VerticalBounce < MinimumBounce)
                    VerticalBounce = 0;
                Velocity.y = VerticalBounce;
            }
        }
        else
            position.y = floor;
        transform.localPosition = position;

        if (under != tile)
        {
            // A ball sent by a teleport tile comes out of its partner rather than coming in.
            if (under == null || under != TargetTeleportTile)
            {
                tile?.BallExit(this);
                under?.BallEnter(this);
            }
            tile = under;
        }
        tile?.BallStay(this);
    }

    /// <summary>
    /// Drops the vertical part and lays the rest on the nearer axis, keeping its speed.
    /// </summary>
    public void StandardizeVelocity()
    {
        var speed = new Vector3(Velocity.x, 0, Velocity.z).magnitude;
        Velocity = (Mathf.Abs(Velocity.x) >= Mathf.Abs(Velocity.z))
            ? new Vector3((Velocity.x < 0) ? -speed : speed, 0, 0)
            : new Vector3(0, 0, (Velocity.z < 0) ? -speed : speed);
    }
}
