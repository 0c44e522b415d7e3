/*
 * Forwards Unity's 2D physics trigger and collision messages to public delegates, so other code
 * can react to contacts on this object without adding its own component. Subscribers assign or
 * combine handlers on the four fields. Each Unity message then calls its matching delegate with
 * the collider or collision data.
 */
using System;
using DG.Tweening;
using UnityEngine;

namespace block_Puzzle
{
    /// <summary>
    /// Cheking Collition 
    /// </summary><remarks>
    /// Gameplay
    /// </remarks>
    public class CollisionTrigger : MonoBehaviour
    {
        /// <summary>
        /// A field left null means that event is ignored; the null check in each callback stops an
        /// unsubscribed event from throwing.
        /// </summary>
        public Action<Collider2D> onTriggerEnter;
        public Action<Collider2D> onTriggerExit;
        public Action<Collision2D> onCollisionEnter;
        public Action<Collision2D> onCollisionExit;

        void OnTriggerEnter2D(Collider2D collider)
        {
            if (onTriggerEnter != null)
                onTriggerEnter(collider);
        }
        void OnTriggerExit2D(Collider2D collider)
        {
            if (onTriggerExit != null)
                onTriggerExit(collider);
        }

        void OnCollisionEnter2D(Collision2D coll)
        {
            if (onCollisionEnter != null)
                onCollisionEnter(coll);
        }
        void OnCollisionExit2D(Collision2D coll)
        {
            if (onCollisionExit != null)
                onCollisionExit(coll);
        }

    }
}
