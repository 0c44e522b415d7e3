/*
 * Wraps one loaded asset with a keep-in-memory flag and the count ResMgr uses to decide when to
 * unload it.
 */
using UnityEngine;


namespace SeldeNex
{
    public class AssetPack
    {
        public bool IsKeepInMemory = false;

        public Object Asset;

        public int StackCount = 0;

        public AssetPack(Object asset, bool isKeepInMemory)
        {
            Asset = asset;
            IsKeepInMemory = isKeepInMemory;
        }
    }
}
