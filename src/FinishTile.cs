/*
 * A goal tile that plays a sound when a ball arrives without bouncing. It slows the first ball
 * that rolls onto it, and once some ball is nearly stopped it asks the level to check for a win.
 * The finished flag makes the win check happen once, until Reset clears it along with the
 * remembered first ball.
 */
using UnityEngine;

public class FinishTile : Tile
{
    private bool finished;
    private Ball firstBall = null;

    public override float GetHeight()
    {
        return 0.1f;
    }

    public override char GetChar()
    {
        return '!';
    }

    public override void BallEnter(Ball ball)
    {
        base.BallEnter(ball);

        // Arrivals while bouncing, or after the tile has finished, stay silent.
        if (ball.VerticalBounce > 0 || finished)
            return;

        Scene.AudioWafer.Play(AudioWafer.SoundType.FinishTile);
    }

    public override void BallStay(Ball ball)
    {
        // The first rolled-in ball is remembered, and its speed shrinks by 15% per call, so after
        // 20 calls it is at about 4% (0.85^20).
        if (firstBall == null && ball.RolledIn)
            firstBall = ball;

        if (ball.RolledIn && ball == firstBall)
            ball.Velocity *= 0.85f;

        if (!finished)
        {
            // Any ball under this speed finishes the tile, not only firstBall.
            if (ball.Velocity.magnitude < 0.001f)
            {
                finished = true;
                Scene.Level.CheckForWin();
            }
        }
    }

    public override void Reset(System.Collections.Generic.List<Tile> tiles)
    {
        base.Reset(tiles);
        finished = false;
        firstBall = null;
    }
}
