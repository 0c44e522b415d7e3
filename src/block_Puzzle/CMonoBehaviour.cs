/*
 * A base Unity component that adds a helper for destroying the game object behind a transform.
 */
using UnityEngine;

namespace block_Puzzle
{
    public class CMonoBehaviour : MonoBehaviour
    {
        public void DestroyIfExist(Transform objTransform)
        {
            // The null check lets callers pass a missing child without an error.
            if (objTransform != null)
            {
                Object.Destroy(objTransform.gameObject);
            }
        }
    }
}
