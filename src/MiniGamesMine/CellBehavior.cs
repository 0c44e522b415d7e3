/*
 * A minefield cell that counts bombs among the other children of its parent and can spawn an
 * explosion after a random delay.
 */
using System.Collections;
using UnityEngine;

namespace MiniGamesMine
{
    /// <summary>
    /// 一个格子：是否有雷，周围雷数（同一棋盘下相邻的格子）；爆炸效果。
    /// </summary>
    public class CellBehavior : MonoBehaviour
    {
        public bool hasBomb;
        public int bombsAround;
        public GameObject explosionPrefab;
        [Tooltip("Bombs go off at a random moment up to this many seconds")]
        public float maxExplodeDelay = 0.5f;

        /// <summary>
        /// Counts the bombs in the up to eight cells next to this one (cells sit one unit apart).
        /// </summary>
        public void CheckBombs()
        {
            // Reset first so that repeated calls do not add up.
            bombsAround = 0;
            foreach (Transform other in transform.parent)
            {
                if (other == transform) continue;
                Vector3 offset = other.position - transform.position;
                CellBehavior cell = other.GetComponent<CellBehavior>();
                // The 1.5 bound on each axis takes neighbours one unit away, diagonals included,
                // and leaves out cells two units away; z is ignored. Example: offset (1, -1)
                // counts and (2, 0) does not.
                if (Mathf.Abs(offset.x) < 1.5f && Mathf.Abs(offset.y) < 1.5f && cell != null && cell.hasBomb)
                    bombsAround++;
            }
        }

        IEnumerator CreateExplossion()
        {
            // Float Random.Range includes both ends, so the delay falls anywhere from 0 to
            // maxExplodeDelay and bombs go off at staggered times.
            yield return new WaitForSeconds(Random.Range(0f, maxExplodeDelay));
            Instantiate(explosionPrefab, transform.position, transform.rotation);
        }
    }
}
