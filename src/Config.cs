/// <summary>
/// Settings of the whole game.
/// </summary>
public static class Config
{
    /// <summary>
    /// In photo mode the tiles keep the materials they have.
    /// </summary>
    public static bool PhotoMode = false;
}
