using UnityEngine;

namespace block_Puzzle
{
    public class CGameState : MonoBehaviour
    {
        /// <summary>
        /// Unity builds components itself, so set up state in Awake rather than here.
        /// </summary>
        public CGameState()
        {

        }
    }
}
