// Stand-in for the iTween animation library: only iTween.DimensionMode, named by block_Puzzle/CommonConst.cs.
public class iTween
{
    public enum DimensionMode { mode2D }
}
