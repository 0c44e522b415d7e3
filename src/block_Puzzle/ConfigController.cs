/*
 * Exposes a GameConfig assigned in the scene through a static instance set in Awake, so other code
 * can read ConfigController.Config.
 */
using UnityEngine;

namespace block_Puzzle
{
    public class ConfigController : MonoBehaviour
    {
        public GameConfig config;
        public static ConfigController instance;
        /// <summary>
        /// Reading Config before any instance has run Awake throws a NullReferenceException,
        /// because instance is still null.
        /// </summary>
        public static GameConfig Config
        {
            get
            {
                return instance.config;
            }
        }
        void Awake()
        {
            instance = this;
        }
    }
}
