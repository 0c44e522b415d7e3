/*
 * Keeps the live puzzle board in a static field and hides its hint object on Awake. IEShowHint
 * does nothing until it is started as a coroutine; it then shows the hint for hintTime seconds and
 * hides it again.
 */
using System.Collections;
using UnityEngine;

namespace MiniGames.PuzzleBall
{
    public class Board : MonoBehaviour
    {
        public static Board instance;
        [Tooltip("The hint shown over the board (the way to solve the level)")]
        public GameObject hint;
        public float hintTime = 3f;

        void Awake()
        {
            instance = this;
            hint.SetActive(false);
        }

        /// <summary>
        /// 显示提示 hintTime 秒
        /// </summary>
        public IEnumerator IEShowHint()
        {
            hint.SetActive(true);
            yield return new WaitForSeconds(hintTime);
            hint.SetActive(false);
        }

        void OnDestroy()
        {
            if (instance == this) instance = null;
        }
    }
}
