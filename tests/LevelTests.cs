/*
 * Builds small boards with Play.Board, starts them through Host with a string of button chars,
 * then checks what Host.Show prints, which materials the teleport tiles get from MaterialStorage,
 * and what the clear buttons do. The scene and Config are shared by the whole process, so a test
 * that changes a setting puts it back in a finally block.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using static Play;

public class LevelTests
{
    [Fact]
    public void LoadedLevelReadsBackWithItsTileButtons()
    {
        // Two rows are padded to 100 cells. The expected counts are each char's copies in the
        // second argument less its uppercase copies on the board: a is 2 − 1, b is 1 − 1, k is 2 −
        // 1.
        var level = Board("{[}]cdefAB", "ghijklnK!b");
        var scene = Host.Start(level, "aabkk");

        var shown = Host.Show(scene);

        Assert.Contains("level " + level, shown);
        Assert.Contains("button a 1", shown);
        Assert.Contains("button b 0", shown);
        Assert.Contains("button k 1", shown);
    }

    [Fact]
    public void TilesTakeTheirMaterialsFromStorage()
    {
        var scene = Host.Start(Board("kK"), "k");
        var storage = scene.MaterialStorage;
        var tiles = Object.FindObjectsOfType<TeleportTile>();
        // Three teleport tiles are expected: the fixed board tile, the movable one, and the one on
        // the k button. Single fails unless each filter matches exactly one tile.
        var fixedTile = tiles.Single(t => t.TileButton == null && !t.IsMovable);
        var placed = tiles.Single(t => t.IsMovable);
        var held = tiles.Single(t => t.TileButton != null);

        Assert.Same(storage.GetTileMaterial('k', MaterialStorage.MaterialVariant.None), BlockMaterial(fixedTile));
        Assert.Same(storage.GetTileMaterial('k', MaterialStorage.MaterialVariant.Tweak), BlockMaterial(placed));
        Assert.Same(storage.Materials["TeleportTop"], placed.transform.FindChild("TopOverlay").GetComponent<Renderer>().material);
        // The button has none left: its tile is inverted, with the '#' overlays.
        Assert.Same(storage.GetTileMaterial('k', MaterialStorage.MaterialVariant.Invert), BlockMaterial(held));
        Assert.Same(storage.Materials["TeleportBase#"], held.transform.FindChild("BaseOverlay").GetComponent<Renderer>().material);

        // In photo mode the held tile stays inverted even after its button regains a tile. The
        // flag is global, so finally resets it for later tests.
        Config.PhotoMode = true;
        try
        {
            held.TileButton.Count = 1;
            held.SetShaderColor();
            Assert.Same(storage.GetTileMaterial('k', MaterialStorage.MaterialVariant.Invert), BlockMaterial(held));
        }
        finally
        {
            Config.PhotoMode = false;
        }
    }

    [Fact]
    public void ClearSendsPlacedTilesBackToTheirButtons()
    {
        var scene = Host.Start(Board("aKbI"), "ki");
        var held = Object.FindObjectsOfType<TeleportTile>().Single(t => t.TileButton != null);

        var output = Play.Output(() => Host.Press("ClearButton"));

        Assert.Contains("sound UIButton", output);
        // Clear turns each uppercase tile back into floor and returns it to its button, so both
        // counts go from 0 to 1 and the held tile loses its inverted look.
        Assert.Equal(Board("aaba"), scene.Level.CurrentLevelString);
        var shown = Host.Show(scene);
        Assert.Contains("level " + Board("aaba"), shown);
        Assert.Contains("button k 1", shown);
        Assert.Contains("button i 1", shown);
        Assert.Same(scene.MaterialStorage.GetTileMaterial('k', MaterialStorage.MaterialVariant.None), BlockMaterial(held));
        Assert.Same(scene.MaterialStorage.Materials["TeleportTop"], held.transform.FindChild("TopOverlay").GetComponent<Renderer>().material);
    }

    [Fact]
    public void ClearEditorFillsTheBoardWithFloor()
    {
        var scene = Host.Start(Board("{ab!", "gK"), "k");

        Host.Press("ClearEditorButton");

        Assert.Contains("level " + new string('a', 100), Host.Show(scene));
    }

    [Theory]
    [InlineData("c")]
    [InlineData("{")]
    public void FacingOffTheQuarterTurnsHasNoChar(string tileChar)
    {
        Host.Start(Board(tileChar), string.Empty);
        var tile = Object.FindObjectsOfType<Tile>().Single(t => t.GetChar() == tileChar[0]);

        // Off the quarter turns no char matches the facing, so GetChar throws, for a start char
        // and a turn char alike.
        tile.transform.localRotation = Quaternion.Euler(0, 45, 0);

        Assert.Throws<UnityException>(() => tile.GetChar());
    }
}
