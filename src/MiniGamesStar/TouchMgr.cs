using UnityEngine;

namespace MiniGamesStar
{
    public class TouchMgr : MonoBehaviour
    {
        public static TouchMgr Instance { get; private set; }
        GameObject _selectStar;     //两次点击模式下第一次点中的星星

        void Awake()
        {
            Instance = this;
        }

        /// <summary>
        /// 点中一颗星星，返回是否消除：单击模式直接消除；两次点击模式第一次选中，再点同一颗才消除。
        /// </summary>
        public bool TouchStar(GameObject star)
        {
            if (MatchMgr.IsPauseMatch) return false;
            if (!ModuleStar.Instance.IsTouchTwiceMode || _selectStar == star)
            {
                _selectStar = null;
                return true;
            }
            _selectStar = star;
            return false;
        }

        public void ClearSelectTwoMode()
        {
            _selectStar = null;
        }

        void OnDestroy()
        {
            Instance = null;
        }
    }
}
