namespace block_Puzzle
{
    /// <summary>
    /// The game's settings edited on ConfigController in the inspector; no script reads them.
    /// </summary>
    [System.Serializable]
    public class GameConfig
    {
    }
}
