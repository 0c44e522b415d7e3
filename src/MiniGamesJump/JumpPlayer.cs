/*
 * Moves the jumping piece. DoDunXia squashes it by Time.deltaTime on each call during a hold, then
 * DoJump turns the hold time into a distance along GameMgr's current axis and starts a coroutine
 * that arcs the parent there while flipping this transform. On landing, a footprint lookup in the
 * XZ plane picks one of three outcomes: falling (gravity on, game over), landing on the same stage
 * (input re-enabled) or landing on the next stage (score, new direction, camera move, new stage).
 * Position is applied to the parent, and scale and rotation to this transform.
 */
using System.Collections;
using DG.Tweening;
using UnityEngine;

namespace MiniGamesJump
{
    /// <summary>
    /// 跳跃的小人：按住时压扁，松开后沿游戏方向跳出，落地后判定得分、原地或掉落
    /// </summary>
    public class JumpPlayer : MonoBehaviour
    {
        //最后一次站稳的位置（父节点的 localPosition），复活按钮把人放回这里
        public static Vector3 beforePos;

        //跳跃距离 = 按住秒数 * DistancePerSecond，最多 MaxJumpDistance（按 1.7 秒正好跳到开局相距 1.7 的第二个碟子中心）
        private const float DistancePerSecond = 1f;
        /// <summary>
        /// Reached after 2.5 seconds of holding; holding longer jumps no farther.
        /// </summary>
        private const float MaxJumpDistance = 2.5f;
        /// <summary>
        /// Every jump takes 0.4 s whatever its length, so longer jumps cross the ground faster.
        /// </summary>
        private const float JumpTime = 0.4f;
        /// <summary>
        /// The peak height above the straight line from start to landing point, reached halfway
        /// through the arc.
        /// </summary>
        private const float JumpHeight = 1f;
        //站在没被压的碟子上时父节点的高度（与开局落下的 0.66 一致）；地面上的高度
        private const float StandY = 0.66f;
        private const float GroundY = 0.21f;

        [Header("拖尾跟随的点（不填为自身）")]
        public Transform TrailTarget;
        [Header("粒子")]
        public GameObject ParticleJump;
        public GameObject ParticleArrive;
        public GameObject ParticlePiano;

        private Rigidbody _rigid;
        private GameObject _goArriveCenterAnim;

        public Transform TransParent { get { return transform.parent; } }

        void Awake()
        {
            // The Rigidbody only holds velocity and the gravity flags; Update moves the parent
            // itself.
            _rigid = gameObject.GetOrAddComponent<Rigidbody>();
            UseGravity(false);
            if (TrailTarget == null)
            {
                TrailTarget = transform;
            }
            // Created once and parented to the same parent, so it moves along with the piece.
            _goArriveCenterAnim = Instantiate(Resources.Load<GameObject>("Jump/JumpArriveCenter"));
            _goArriveCenterAnim.transform.SetParent(TransParent, false);
        }

        public void Init()
        {
            StopAllCoroutines();
            transform.localPosition = Vector3.zero;
            transform.localEulerAngles = Vector3.zero;
            transform.localScale = Vector3.one;
            UseGravity(false);
            _rigid.velocity = Vector3.zero;
            ShowJumpParticle(false);
            ShowArriveParticle(false);
            ShowPianoParticle(false);
            ShowArriveAtCenterAnim(false);
            // Init counts as a standing point, so a revive before the first landing returns here.
            beforePos = TransParent.localPosition;
        }

        //没有物理引擎：开了重力就自己往下掉，落到地面为止
        void Update()
        {
            // Falling runs only after UseGravity(true), which also turns kinematic off; Awake and
            // Init leave it off.
            if (_rigid.isKinematic || !_rigid.useGravity)
            {
                return;
            }
            // Example: at 60 fps the downward speed grows by about 0.163 each frame.
            _rigid.velocity += Vector3.down * 9.8f * Time.deltaTime;
            Vector3 pos = TransParent.position + _rigid.velocity * Time.deltaTime;
            // Clamped at GroundY and the velocity is zeroed, so the piece rests on the ground
            // instead of sinking.
            if (pos.y <= GroundY)
            {
                pos.y = GroundY;
                _rigid.velocity = Vector3.zero;
            }
            TransParent.position = pos;
        }

        public void UseGravity(bool use)
        {
            _rigid.useGravity = use;
            // Both flags are set together so that the check in Update sees one consistent state.
            _rigid.isKinematic = !use;
        }

        /// <summary>
        /// 按住时蹲下：每秒压扁 0.3，最多压到 0.6
        /// </summary>
        public void DoDunXia()
        {
            Vector3 scale = transform.localScale;
            // Example: starting from 1, a hold of (1 - 0.6) / 0.3 ≈ 1.33 s reaches the 0.6 floor.
            scale.y = Mathf.Max(scale.y - 0.3f * Time.deltaTime, 0.6f);
            transform.localScale = scale;
        }

        /// <summary>
        /// 松开后起跳，返回跳跃距离
        /// </summary>
        public float DoJump(float pressSec)
        {
            // Example: a 3 s press is clamped to 2.5, and a negative pressSec gives 0, a jump in
            // place.
            float distance = Mathf.Clamp(pressSec * DistancePerSecond, 0f, MaxJumpDistance);
            GameMgr mgr = GameMgr.Instance;
            Vector3 dir = mgr.IsXDirection ? Vector3.right : Vector3.forward;
            Vector3 from = TransParent.position;
            Vector3 to = from + dir * distance;
            // 沿碟子的连线跳：侧向对齐到下一个碟子的中心线
            if (mgr.IsXDirection)
            {
                // Only the sideways coordinate snaps to the next stage, so a press that is too
                // short or too long still misses along the jump axis.
                to.z = mgr.NextStagePos.z;
            }
            else
            {
                to.x = mgr.NextStagePos.x;
            }
            // The landing height is always StandY, whatever height the jump started from.
            to.y = StandY;
            ShowPianoParticle(false);
            // Undoes the squash from DoDunXia over 0.2 s while the jump runs.
            transform.DOScale(Vector3.one, 0.2f);
            // The flip axis is perpendicular to the jump: a jump along +X turns about back, a jump
            // along +Z turns about right.
            StartCoroutine(Jump(from, to, mgr.IsXDirection ? Vector3.back : Vector3.right));
            return distance;
        }

        //抛物线飞过去，同时翻一个跟头
        private IEnumerator Jump(Vector3 from, Vector3 to, Vector3 flipAxis)
        {
            float t = 0;
            while (t < 1f)
            {
                // Clamping t puts the last frame exactly on to and ends the loop at t = 1.
                t = Mathf.Clamp(t + Time.deltaTime / JumpTime, 0f, 1f);
                Vector3 pos = Vector3.Lerp(from, to, t);
                // 4t(1 - t) is 0 at both ends and 1 at t = 0.5. Example: t = 0.25 adds 0.75.
                pos.y += JumpHeight * 4f * t * (1f - t);
                TransParent.position = pos;
                transform.localEulerAngles = flipAxis * (360f * t);
                yield return null;
            }
            // Clears the full 360-degree turn so the piece stands upright before landing is
            // judged.
            transform.localEulerAngles = Vector3.zero;
            Land(to);
        }

        private void Land(Vector3 point)
        {
            GameMgr mgr = GameMgr.Instance;
            StageBase stage = StageUnder(point);
            // With nothing under the landing point, gravity takes over in Update and the game
            // ends.
            if (stage == null)
            {
                UseGravity(true);
                mgr.OnGameOver();
                return;
            }
            // Only a landing on a stage moves the revive point.
            beforePos = TransParent.localPosition;
            ShowArriveParticle(true);
            // Landing back on the stage it jumped from only re-enables input; score, camera and
            // stages stay as they are.
            if (stage.gameObject == mgr.CurrentStage)
            {
                mgr.EnableInput = true;
                return;
            }
            // AddScore 量的是到当前碟子中心的距离，所以先换当前碟子
            mgr.SetCurrentStage();
            mgr.AddScore(point);
            mgr.RandomDirection();
            mgr.MoveCamera();
            mgr.SpawnNextStage();
        }

        //代替向下的射线：XZ 平面上落点离哪个碟子中心在半个边长内就站在哪个上
        private StageBase StageUnder(Vector3 point)
        {
            // Scans every sibling of the current stage and skips those without StageBase or that
            // are inactive.
            foreach (Transform child in GameMgr.Instance.CurrentStage.transform.parent)
            {
                StageBase stage = child.GetComponent<StageBase>();
                Vector3 flat = point;
                // Moving the point to the stage's height makes this a horizontal check: a circle
                // of radius HalfSize, cube stages included.
                flat.y = child.position.y;
                if (stage != null && child.gameObject.activeSelf && Vector3.Distance(flat, child.position) <= stage.HalfSize)
                {
                    // If footprints overlap, the first match in child order wins.
                    return stage;
                }
            }
            return null;
        }

        public void ShowJumpParticle(bool show)
        {
            Show(ParticleJump, show);
        }

        public void ShowArriveParticle(bool show)
        {
            Show(ParticleArrive, show);
        }

        public void ShowPianoParticle(bool show)
        {
            Show(ParticlePiano, show);
        }

        public void ShowArriveAtCenterAnim(bool show)
        {
            Show(_goArriveCenterAnim, show);
        }

        private static void Show(GameObject go, bool show)
        {
            // An unassigned particle is simply skipped.
            if (go != null)
            {
                go.SetActive(show);
            }
        }
    }
}
