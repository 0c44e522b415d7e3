/*
 * Creates and recycles stage objects under one root. SpawnStage picks a random type from an index
 * range of a fixed table, reuses a hidden stage of that type from the free list or builds an empty
 * one, and keeps at most MaxLive stages live by despawning the oldest. Despawned stages go
 * inactive, drop their shadow and wait in the free list, and ClearData despawns all live ones.
 * Init should run before the first spawn so that new stages get the root as their parent.
 */
using System.Collections.Generic;
using UnityEngine;

namespace MiniGamesJump
{
    /// <summary>
    /// 碟子池：按下标范围随机生成碟子，身后太远的碟子回收再用
    /// </summary>
    public class JumpPoolStage
    {
        //碟子表（下标 -> 类型）：0-5 开局的普通方块/圆柱，6-27 普通与特殊，28-30 稀有，31-33 20 分后才有
        private static readonly E_StageType[] StageTable =
        {
            E_StageType.CubeNormal, E_StageType.CylinderNormal, E_StageType.CubeNormal, E_StageType.CylinderNormal, E_StageType.CubeNormal, E_StageType.CylinderNormal,
            E_StageType.CubeNormal, E_StageType.CylinderNormal, E_StageType.CubeNormal, E_StageType.CylinderNormal, E_StageType.CubeNormal, E_StageType.CylinderNormal,
            E_StageType.CubeNormal, E_StageType.CylinderNormal, E_StageType.CubeNormal, E_StageType.CylinderNormal,
            E_StageType.CubeSpecial, E_StageType.CylinderSpecial, E_StageType.CubeSpecial, E_StageType.CylinderSpecial,
            E_StageType.Unbrella, E_StageType.Chair, E_StageType.Cup, E_StageType.Unbrella, E_StageType.Chair, E_StageType.Cup,
            E_StageType.CubeSpecial, E_StageType.CylinderSpecial,
            E_StageType.Piano, E_StageType.Robot, E_StageType.MoFang,
            E_StageType.Unbrella, E_StageType.Chair, E_StageType.Cup,
        };
        //场上最多保留的碟子数
        private const int MaxLive = 10;

        private Transform _root;
        private readonly List<StageBase> _live = new List<StageBase>();
        private readonly List<StageBase> _free = new List<StageBase>();

        public void Init()
        {
            if (_root == null)
            {
                _root = new GameObject("StageRoot").transform;
            }
        }

        /// <summary>
        /// 从表里 [fromIndex, toIndex]（含两端）随机取一个
        /// </summary>
        public StageBase SpawnStage(int fromIndex, int toIndex)
        {
            // The upper bound is clamped into [fromIndex, last index], then raised by one because
            // the int Random.Range excludes its maximum. Example: (6, 40) becomes Range(6, 34),
            // indices 6 to 33, and (0, 5) picks among the six opening types.
            E_StageType type = StageTable[Random.Range(fromIndex, Mathf.Clamp(toIndex, fromIndex, StageTable.Length - 1) + 1)];
            // _live is kept in spawn order, so index 0 is the oldest. Example: spawning an
            // eleventh stage despawns the first.
            if (_live.Count >= MaxLive)
            {
                Despawn(_live[0]);
            }
            // Reuse matches the type only; the other state is reset below.
            StageBase stage = _free.Find(s => s.StageType == type);
            if (stage != null)
            {
                _free.Remove(stage);
            }
            else
            {
                stage = new GameObject(type.ToString()).AddComponent<StageBase>();
                stage.StageType = type;
                stage.transform.SetParent(_root, false);
            }
            stage.gameObject.SetActive(true);
            // Rotation, scale and ScaleSize are reset so a reused stage carries nothing over, such
            // as a 90-degree turn from ChangeMode.
            stage.transform.localEulerAngles = Vector3.zero;
            stage.transform.localScale = Vector3.one;
            stage.ScaleSize = 1f;
            _live.Add(stage);
            return stage;
        }

        public void ClearData()
        {
            // Despawn removes the stage from _live, so the loop ends once every live stage is in
            // the free list.
            while (_live.Count > 0)
            {
                Despawn(_live[0]);
            }
        }

        //收起碟子和它的影子（影子池再用隐藏的影子）
        private void Despawn(StageBase stage)
        {
            _live.Remove(stage);
            stage.gameObject.SetActive(false);
            if (stage.TransShadow != null)
            {
                stage.TransShadow.gameObject.SetActive(false);
                // With the reference cleared, the next use of this stage can take a fresh shadow,
                // and the hidden one can be handed out again by the shadow pool.
                stage.TransShadow = null;
            }
            _free.Add(stage);
        }
    }
}
