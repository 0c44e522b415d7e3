/*
 * A plain C# class with no members and no link to Unity's component lifecycle.
 */
using UnityEngine;

namespace block_Puzzle
{
    public class GameState 
    {
    }
}
