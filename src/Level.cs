using UnityEngine;
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// The board of 10 by 10 tiles, the tile buttons that hold what the player may place, and the
/// run of the balls.
/// </summary>
public class Level : MonoBehaviour
{
    private const int Width = 10;
    private readonly List<Tile> tiles = new List<Tile>();
    private readonly List<TileButton> tileButtons = new List<TileButton>();
    private readonly List<Ball> balls = new List<Ball>();
    private SceneManager scene;

    public string CurrentLevelString { get; private set; }
    public bool IsSimulating { get; private set; }

    private void Awake()
    {
        scene = FindObjectOfType<SceneManager>();
    }

    /// <summary>
    /// Replaces the tiles by those of the level string, and the tile buttons by one for each char
    /// of the button string. The tiles are placed at once: every caller passes false for tween.
    /// </summary>
    public void TweenLevel(string levelString, string buttonString, bool tween)
    {
        if (IsSimulating)
        {
            StopSimulation(false);
            scene.SimulateButton.Reset();
        }

        foreach (var tile in tiles)
            Destroy(tile.gameObject);
        foreach (var button in tileButtons)
            Destroy(button.gameObject);
        tiles.Clear();
        tileButtons.Clear();

        for (var i = 0; i < levelString.Length; i++)
            tiles.Add(PlaceTile(levelString[i], i));

        foreach (var tileChar in buttonString.Distinct())
        {
            var button = new GameObject("TileButton").AddComponent<TileButton>();
            button.Tile = Serializer.CreateTile(tileChar);
            button.Tile.transform.SetParent(button.transform);
            button.Tile.TileButton = button;
            button.Tile.Initialize(scene);
            // What is left: the times the char stands in the button string, less those placed.
            button.Count = buttonString.Count(c => c == tileChar) - tiles.Count(t => t.IsMovable && t.GetChar() == tileChar);
            button.Tile.SetShaderColor();
            tileButtons.Add(button);
        }

        foreach (var tile in tiles)
        {
            tile.Reset(tiles);
            tile.SetShaderColor();
        }
        CurrentLevelString = levelString;
    }

    /// <summary>
    /// Each movable tile gives way to a floor tile; with toButtons it goes back to its button.
    /// </summary>
    public void DestroyMovableTiles(bool toButtons)
    {
        for (var i = 0; i < tiles.Count; i++)
        {
            if (!tiles[i].IsMovable)
                continue;

            var button = tileButtons.FirstOrDefault(b => b.Tile.GetChar() == tiles[i].GetChar());
            if (toButtons && button != null)
            {
                button.Count++;
                button.Tile.SetShaderColor();
            }

            Destroy(tiles[i].gameObject);
            tiles[i] = PlaceTile('a', i);
            tiles[i].SetShaderColor();
        }
        CurrentLevelString = Serializer.GetStringFromLevel(this.gameObject);
    }

    /// <summary>
    /// Resets every tile and puts a ball on each start tile, on its centre at its surface.
    /// </summary>
    public void StartSimulation()
    {
        IsSimulating = true;
        foreach (var tile in tiles)
            tile.Reset(tiles);

        foreach (var tile in tiles.OfType<StartTile>())
        {
            var ball = new GameObject("Ball").AddComponent<Ball>();
            ball.transform.SetParent(this.transform);
            ball.transform.localPosition = tile.transform.localPosition + Vector3.up * (tile.GetHeight() + ball.transform.localScale.y / 2);
            balls.Add(ball);
        }
    }

    /// <summary>
    /// Removes the balls and resets every tile; winAnim plays the win animation.
    /// </summary>
    public void StopSimulation(bool winAnim)
    {
        IsSimulating = false;
        foreach (var ball in balls)
            Destroy(ball.gameObject);
        balls.Clear();

        foreach (var tile in tiles)
            tile.Reset(tiles);

        if (winAnim)
            this.gameObject.GetComponent<Animator>().SetTrigger("Win");
    }

    /// <summary>
    /// A win is every ball resting on a finish tile; it ends the run.
    /// </summary>
    public void CheckForWin()
    {
        foreach (var ball in balls)
        {
            if (ball.Velocity.magnitude >= 0.001f || !(TileAt(ball.transform.localPosition) is FinishTile))
                return;
        }

        scene.SimulateButton.StopSimulation(true, true);
    }

    /// <summary>
    /// The tile whose cell holds the point, or null off the board.
    /// </summary>
    internal Tile TileAt(Vector3 point)
    {
        int x = Mathf.RoundToInt(point.x),
            cell = Mathf.RoundToInt(point.z) * Width + x;
        return (x < 0 || x >= Width || cell < 0 || cell >= tiles.Count) ? null : tiles[cell];
    }

    private Tile PlaceTile(char tileChar, int cell)
    {
        var tile = Serializer.CreateTile(tileChar);
        tile.transform.SetParent(this.transform);
        tile.transform.localPosition = new Vector3(cell % Width, 0, cell / Width);
        tile.Initialize(scene);
        return tile;
    }
}
