using System;
using System.IO;
using System.Linq;
using UnityEngine;

// The scene, the engine's objects and the printed output are shared by the whole process.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Builds level strings and reads what the game prints while the host drives it.
/// </summary>
public static class Play
{
    /// <summary>
    /// The rows from the top, each filled up with floor to 10 cells, and floor rows after them.
    /// </summary>
    public static string Board(params string[] rows)
    {
        return string.Concat(rows.Select(row => row.PadRight(10, 'a'))).PadRight(100, 'a');
    }

    public static string Output(Action action)
    {
        var console = Console.Out;
        var output = new StringWriter();
        Console.SetOut(output);
        try
        {
            action();
        }
        finally
        {
            Console.SetOut(console);
        }
        return output.ToString();
    }

    public static Ball[] Balls()
    {
        return UnityEngine.Object.FindObjectsOfType<Ball>();
    }

    public static Material BlockMaterial(Tile tile)
    {
        return tile.transform.FindChild("Block").GetComponent<Renderer>().material;
    }
}
