/*
 * Holds one shop entry's serializable data: the object shown for it, its lock state as 0 locked or
 * 1 unlocked, and its unlock price.
 */
using UnityEngine;

namespace EndlessCarChase.Types
{
    [System.Serializable]
    public class ShopItem
    {
        [Tooltip("The object representing this item, can be a 2D icon or a 3D object")]
        public Transform itemIcon;
        [Tooltip("Is the item locked or not? 0 = locked, 1 = unlocked")]
        public int lockState;
        [Tooltip("How much money we need to unlock this item")]
        public int price = 1000;
    }
}
