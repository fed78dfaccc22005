/*
 * Plays short runs and checks the ball's path, its speed and the sounds that are printed. Each
 * level puts a start char and a few other tiles on an otherwise floor board. Run starts it with no
 * button tiles, presses Simulate and steps frames while capturing output. Cell index row * 10 +
 * column maps to z = row and x = column. The Facing table gives the direction each start char
 * launches the ball.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;
using static Play;

public class RunTests
{
    /// <summary>
    /// The way each start char faces.
    /// </summary>
    private static readonly Dictionary<char, Vector3> Facing = new Dictionary<char, Vector3>
    {
        { '{', new Vector3(1, 0, 0) }, { '[', new Vector3(0, 0, -1) },
        { '}', new Vector3(-1, 0, 0) }, { ']', new Vector3(0, 0, 1) }
    };

    /// <summary>
    /// Starts a run on the level and plays the frames; what the game printed.
    /// </summary>
    private static string Run(string level, int frames)
    {
        Host.Start(level, string.Empty);
        return Output(() =>
        {
            Host.Press("SimulateButton");
            Host.Run(frames);
        });
    }

    /// <summary>
    /// The ball rolls that way at the speed that the start tile's cap left it, within one push.
    /// </summary>
    private static void AssertMoving(Vector3 direction, Ball ball)
    {
        // Direction is checked to three decimals on x and z only, and the speed window is 0.07 ±
        // 0.0041.
        Assert.Equal(direction.x, ball.Velocity.normalized.x, 3);
        Assert.Equal(direction.z, ball.Velocity.normalized.z, 3);
        Assert.InRange(ball.Velocity.magnitude, 0.0659f, 0.0741f);
    }

    [Theory]
    [InlineData('{')]
    [InlineData('[')]
    [InlineData('}')]
    [InlineData(']')]
    public void StartTileLaunchesTheBallAlongItsFacing(char start)
    {
        var output = Run(Board("", "", "", "", "aaaa" + start), 40);

        Assert.Contains("sound StartTile", output);
        var ball = Balls().Single();
        // The start sits at cell 44, so x = 4 and z = 4. After 40 frames the ball is expected two
        // cells along its facing, rounded to whole cells.
        Assert.Equal(new Vector3(4, 0, 4) + 2 * Facing[start], new Vector3(Mathf.RoundToInt(ball.transform.localPosition.x), 0, Mathf.RoundToInt(ball.transform.localPosition.z)));
        var velocity = ball.Velocity;
        AssertMoving(Facing[start], ball);
        // Twenty more frames on plain floor leave the velocity exactly as it was, so nothing slows
        // the ball.
        Host.Run(20);
        Assert.Equal(velocity, ball.Velocity);
    }

    [Theory]
    [InlineData('c', '{', '[')]
    [InlineData('c', ']', '}')]
    [InlineData('d', '{', ']')]
    [InlineData('d', '[', '}')]
    [InlineData('e', ']', '{')]
    [InlineData('e', '}', '[')]
    [InlineData('f', '}', ']')]
    [InlineData('f', '[', '{')]
    public void TurnTileSendsTheBallOutAlongItsOtherLeg(char turn, char start, char leaving)
    {
        var cells = Board().ToCharArray();
        cells[44] = turn;
        // The start goes three cells back from the turn at cell 44, against its facing. For '{' (x
        // = 1) that is 4 * 10 + 4 − 3 = 41. For '[' (z = −1) it is 7 * 10 + 4 = 74.
        cells[(4 - 3 * (int)Facing[start].z) * 10 + 4 - 3 * (int)Facing[start].x] = start;

        var output = Run(new string(cells), 60);

        Assert.Contains("sound Turn", output);
        AssertMoving(Facing[leaving], Balls().Single());
    }

    [Fact]
    public void SmallBounceClearsAHalfBlockButNotAFullOne()
    {
        // The start is at column 0 facing +x, so x > 5 means the ball got past the h at column 3.
        // In the next run the g at column 7 turns it back.
        var output = Run(Board("", "", "", "", "{abha"), 100);
        Assert.Contains("sound SmallBounce", output);
        Assert.True(Balls().Single().transform.localPosition.x > 5);

        Run(Board("", "", "", "", "aaaa{abga"), 60);
        Assert.True(Balls().Single().Velocity.x < 0);
    }

    [Fact]
    public void RedButtonSinksAndRaisesTheDynamicBlocks()
    {
        // Sunk after a press, the block lets the ball by.
        var output = Run(Board("", "", "", "", "{aiaaaja"), 150);
        Assert.Contains("sound RedButton", output);
        Assert.Contains("sound DynamicBlockDown", output);
        // The j is at column 6, so x > 7 means the sunk block let the ball past.
        Assert.True(Balls().Single().transform.localPosition.x > 7);

        // The second press raises it again, and it turns the ball back.
        output = Run(Board("", "", "", "", "{iiaaaaja"), 150);
        // Two i cells mean two presses, which leave the j block raised again.
        Assert.Contains("sound DynamicBlockUp", output);
        Assert.True(Balls().Single().Velocity.x < 0);

        // Raised to its middle height by a press, the reverse block turns the ball back.
        output = Run(Board("", "", "", "", "{aiaaana"), 100);
        Assert.Contains("sound DynamicBlockUp", output);
        Assert.True(Balls().Single().Velocity.x < 0);
    }

    [Fact]
    public void ReverseBlockStepsThroughItsThreeHeights()
    {
        // One frame is enough to build the board. ToggleState is static, so each call acts on
        // every reverse block, and 50 frames let the block settle before its height is read.
        Run(Board("n"), 1);
        var block = Object.FindObjectsOfType<DynamicReverseBlockTile>().Single();

        var heights = new List<float>();
        for (var press = 0; press < 3; press++)
        {
            DynamicReverseBlockTile.ToggleState();
            Host.Run(50);
            heights.Add(block.GetHeight());
        }

        // Heights are compared exactly, in the order of the presses.
        Assert.Equal(new[] { 0.4f, 0.9f, 0f }, heights);
    }

    [Fact]
    public void TeleporterSendsTheBallOnFromItsPartner()
    {
        // The first teleporter is at row 5, column 3, and its partner is at row 8, column 5. One
        // Teleport sound, z = 8 and x past 6 mean the ball left the partner still heading +x.
        var output = Run(Board("", "", "", "", "", "{aakaa", "", "", "aaaaak"), 75);
        Assert.Single(Regex.Matches(output, "sound Teleport"));
        var ball = Balls().Single();
        Assert.Equal(8, ball.transform.localPosition.z);
        Assert.True(ball.transform.localPosition.x > 6);
        AssertMoving(Facing['{'], ball);

        // The yellow button turns the teleporters off: the ball rolls across.
        output = Run(Board("", "", "", "", "", "{alkaaa", "", "", "aaaaak"), 75);
        // The l at column 2 comes before the k at column 3, so the teleporters are already off and
        // the ball stays on row 5.
        Assert.Contains("sound YellowButton", output);
        Assert.DoesNotContain("sound Teleport", output);
        Assert.Equal(5, Balls().Single().transform.localPosition.z);
    }

    [Fact]
    public void BallBrakedOnTheFinishWinsTheLevel()
    {
        var output = Run(Board("{aa!"), 120);

        Assert.Contains("sound FinishTile", output);
        Assert.Contains("animation Win", output);
        // A win ends the run and removes the ball.
        Assert.False(Object.FindObjectOfType<SceneManager>().Level.IsSimulating);
        Assert.Empty(Balls());
    }

    [Fact]
    public void StartingARunningRunOrStoppingNoneChangesNothing()
    {
        Run(Board("{"), 1);
        var scene = Object.FindObjectOfType<SceneManager>();
        var ball = Balls().Single();

        // A second start while simulating prints nothing and keeps the same ball. After the press
        // ends the run, a second stop also prints nothing.
        Assert.Empty(Output(() => scene.SimulateButton.StartSimulation()));
        Assert.True(scene.Level.IsSimulating);
        Assert.Same(ball, Balls().Single());

        Host.Press("SimulateButton");
        Assert.Empty(Output(() => scene.SimulateButton.StopSimulation()));
        Assert.False(scene.Level.IsSimulating);
    }
}
