/*
 * Holds difficulty sprites assigned in the scene behind a static instance set in Awake; if there
 * are several instances, the last one to wake wins.
 */
using UnityEngine;

namespace block_Puzzle
{
    public class MonoUtils : MonoBehaviour
    {
        public static MonoUtils instance;
        public Sprite[] difficultySprites;

        // Use this for initialization
        void Awake()
        {
            instance = this;
        }
    }
}
