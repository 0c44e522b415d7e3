/*
 * An empty MonoBehaviour subclass that can be attached to objects but defines no members.
 */
using UnityEngine;

namespace block_Puzzle
{
    public class CGameState : MonoBehaviour
    {
    }
}
