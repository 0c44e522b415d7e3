/*
 * Runs one jump-game session. Awake caches scene objects, creates the pools and starts the
 * background color loop. Start, which ReStartGame also reaches, resets state, lays the first two
 * stages and drops the player in with a bounce tween that enables input when it ends. Update turns
 * a single touch into press, hold and release: holding squashes the current stage and its shadow,
 * and release jumps with the press duration. The public methods (SetCurrentStage, AddScore,
 * RandomDirection, MoveCamera, SpawnNextStage, OnGameOver, ReLive) are entry points for other
 * code, and of these only SpawnNextStage turns input back on after a release.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
/// <summary>
/// 游戏逻辑管理类
/// </summary>
/// 

namespace MiniGamesJump
{
    public class GameMgr : MonoBehaviour
    {
        [Header("广告方面")]
        public Transform tipUI;
        float _vedeoShowTimeStamp;

        [Header("人物")]
        public JumpPlayer Player;
        [Header("退出按钮")]
        public Button ExitBtn;
        /// <summary>
        /// Created with new in Awake, given Init in Start and ClearData in ReStartGame; ReLive
        /// leaves it as is.
        /// </summary>
        private JumpPoolStage _poolStage;
        private JumpPoolShadow _poolShadow;

        [Header("主摄像机")]
        public Transform TransCamera;
        public float MaxDistance = 2f;
        private Camera _camera;
        /// <summary>
        /// Always either Vector3.right or Vector3.forward. The next stage is placed along it, and
        /// IsXDirection compares against right.
        /// </summary>
        private Vector3 _direction = Vector3.right;
        private Transform _transPlane;
        private Material _matPlane;
        /// <summary>
        /// Four background tints for the plane's shared material; _currentEnvColor indexes the one
        /// in use and starts at 0.
        /// </summary>
        private Color[] _envColor;
        private int _currentEnvColor;

        private Transform _transTrailRoot;
        private Transform _transTrail;

        [Header("跳跃信息")]
        public Text LabelJumpInfo;

        /// <summary>
        /// Set in Awake and cleared in OnDestroy, so it only points to a live manager.
        /// </summary>
        public static GameMgr Instance { get; private set; }
        /// <summary>
        /// The stage the player stands on; SetCurrentStage replaces it with NextStage, and holding,
        /// release and scoring all act on it.
        /// </summary>
        private StageBase _currentStage;
        private StageBase NextStage;
        public GameObject CurrentStage { get { return _currentStage.gameObject; } }
        /// <summary>
        /// Ground position of NextStage, written only by SpawnNextStageByRange and read by
        /// MoveCamera.
        /// </summary>
        public Vector3 NextStagePos { get; private set; }
        /// <summary>
        /// Set by OnGameOver and cleared by Start and ReLive; while true, Update ignores touches
        /// and the idle timer.
        /// </summary>
        public bool IsGameOver;  //是否游戏结束


        //是否是X轴方向
        public bool IsXDirection { get { return _direction == Vector3.right; } }
        /// <summary>
        /// Camera offsets from NextStagePos, one for each travel direction.
        /// </summary>
        private Vector3 _cameraRelativePositionX = new Vector3(-1.5f, 2.2f, -2f);
        private Vector3 _cameraRelativePositionZ = new Vector3(-2f, 2.2f, -1f);
        /// <summary>
        /// Gate for touch input and the idle timer: off during the drop-in tween and from release
        /// until SpawnNextStage, ReLive or Start turns it on again.
        /// </summary>
        private bool _enableInput;
        public bool EnableInput { get { return _enableInput; } set { _enableInput = value; } }

        /// <summary>
        /// Unscaled time of the touch that began the press; release subtracts it to get the press
        /// length.
        /// </summary>
        private float _startTime;

        //移动摄像机的起始坐标
        private Vector3 _camerPosOri;
        //是否正在得分的更新动画
        private bool _isUpdateScoreAnim = false;
        //开始得分动画的时间节点
        private float _scoreAnimStartTime;
        //得分动画对象的初始颜色
        private Color _colorScoreFrom;
        //得分动画对象的截止颜色
        private Color _colorScoreEnd = new Color(0, 0, 0, 0);

        public Text LabelTotalScore;
        private int _scoreTotal;
        public Text LabelScore;
        /// <summary>
        /// 上一次的奖励分
        /// </summary>
        private int _lastReward = 1;

        private Coroutine _corutineChangeEnvColor;

        private GameObject _goArriveCenterTip;

        private UIPlayAgain _uiPlayAgainUI;

        [SerializeField]
        private GameObject GoUIPlayAgain;

        /// <summary>
        /// Unscaled time input was last enabled; Update uses it as a 3-second idle timer.
        /// </summary>
        private float _arriveStageTime;
        /// <summary>
        /// True only between a began touch that missed the UI and its release; it gates holding and
        /// release.
        /// </summary>
        private bool _hasClicked;

        public AudioClip SoundStart;
        public AudioClip SoundEnd;
        public AudioClip SoundDunxia;    //箱子被压音效
        public AudioSource AudioArriveCenter;
        public AudioSource AudioStageDown;
        public AudioSource AudioMusic;
        #region 跳跃信息
        /// <summary>
        /// These three values are filled in during spawn, release and landing, and AddScore prints
        /// them to LabelJumpInfo.
        /// </summary>
        private float _jumpInfoDistance;
        private float _jumpInfoPressSec;
        private float _jumpInfoJumpDistance;
        #endregion

        public Toggle SoundToggle;

        /// <summary>
        /// True while the trail tween runs; Update then keeps pulling the trail root toward the
        /// player.
        /// </summary>
        private bool _isShowTrail;
        /// <summary>
        /// Whether the last landing hit the center; if so, the center tip is shown on the next
        /// stage once it settles.
        /// </summary>
        private bool _isArriveAtCenter;

        /// <summary>
        /// Looks up Env, Plane, TrailRoot, Trail and StageShadowRoot by name, so each must exist in
        /// the scene or these lines throw.
        /// </summary>
        void Awake()
        {
            Instance = this;
            tipUI.gameObject.SetActive (false);
            _vedeoShowTimeStamp = Time.time;
            _poolStage = new JumpPoolStage();
            _camera = TransCamera.GetComponent<Camera>();
            _camerPosOri = _camera.transform.position;
            _transPlane = GameObject.Find("Env").transform;
            // sharedMaterial is the asset shared by every renderer using it, so the color fade
            // tints all of them.
            _matPlane = _transPlane.Find("Plane").GetComponent<Renderer>().sharedMaterial;
            _envColor = new Color[4];
            _envColor[0] = new Color(0.910f, 0.768f, 0.576f);
            _envColor[1] = new Color(0.945f, 0.917f, 0.643f);
            _envColor[2] = new Color(0.745f, 0.858f, 0.764f);
            _envColor[3] = new Color(0.910f, 0.792f, 0.796f);

            _goArriveCenterTip = Instantiate(Resources.Load<GameObject>("Jump/JumpArriveCenter"));

            _transTrailRoot = GameObject.Find("TrailRoot").transform;
            _transTrail = _transTrailRoot.Find("Trail");
            _poolShadow = GameObject.Find("StageShadowRoot").GetComponent<JumpPoolShadow>();

            _colorScoreFrom = LabelScore.color;
            ExitBtn.onClick.AddListener(OnBtnBackHomeClick);

            // Stops any earlier color loop, so only one loop ever tints the plane.
            if (_corutineChangeEnvColor != null)
            {
                StopCoroutine(_corutineChangeEnvColor);
            }
            _corutineChangeEnvColor = StartCoroutine(ChangeEnvColor());

            _uiPlayAgainUI = GoUIPlayAgain.GetOrAddComponent<UIPlayAgain>();
        }

        /// <summary>
        /// All sounds share the single AudioMusic source, so a new clip cuts off the one before it.
        /// Nothing plays while the shared sound switch is off.
        /// </summary>
        public void PlayMusic(AudioClip clip, float volume = 1f, bool isLoop = false)
        {

            if (!SeldeNex.SoundMgr.Sound)
            {
                return;
            }

            if (AudioMusic.isPlaying)
            {
                AudioMusic.Stop();
            }
            AudioMusic.clip = clip;
            AudioMusic.loop = isLoop;
            AudioMusic.volume = volume;
            AudioMusic.Play();
        }

        /// <summary>
        /// Full reset of a session, run once by Unity and again by ReStartGame after the pools and
        /// tweens are cleared.
        /// </summary>
        private void Start()
        {
            // The toggle is inverted: on means muted.
            SoundToggle.isOn = !SeldeNex.SoundMgr.Sound;
            SoundToggle.onValueChanged.AddListener((isOn)=> { SeldeNex.SoundMgr.Sound = !isOn; });
            PlayMusic(SoundStart);
            _enableInput = false;
            IsGameOver = false;
            _hasClicked = false;
            _arriveStageTime = Time.unscaledTime;

            //开始游戏的时候player下落
            Transform playerParent = Player.transform.parent;
            playerParent.eulerAngles = Vector3.zero;
            // Raising the player's parent 5 units gives the drop tween below room to fall.
            playerParent.localPosition = Vector3.up * 5;
            Player.Init();
            _camera.transform.position = _camerPosOri;
            _direction = Vector3.right;
            _transPlane.position = Vector3.zero;
            ShowCenterPoint(false);
            _transTrailRoot.gameObject.SetActive(false);
            _uiPlayAgainUI.gameObject.SetActive(false);
            _poolStage.Init();
            _poolShadow.Init();
            _uiPlayAgainUI.Init();

            _isShowTrail = false;
            _lastReward = 1;
            _scoreTotal = 0;
            LabelTotalScore.text = "0";
            LabelTotalScore.gameObject.SetActive(true);
            LabelScore.gameObject.SetActive(false);
            _isArriveAtCenter = false;
            // Sets both _currentStage and NextStage before any jump can happen.
            SpawnFirstTwoStage();
            _enableInput = false;

            // After 0.2 s the player falls to 0.66 in 0.4 s, then bounces to 1.01 and 0.81, each
            // time back to 0.66. The whole sequence takes 1.1 s, and only then is input enabled.
            DOTween.Sequence()
                .AppendInterval(0.2f)
                .Append(playerParent.DOLocalMoveY(0.66f, 0.4f).SetEase(Ease.InCubic))
                .Append(playerParent.DOLocalMoveY(1.01f, 0.15f))
                .Append(playerParent.DOLocalMoveY(0.66f, 0.15f).SetEase(Ease.InCubic))
                .Append(playerParent.DOLocalMoveY(0.81f, 0.1f))
                .Append(playerParent.DOLocalMoveY(0.66f, 0.1f).SetEase(Ease.InCubic))
                .OnComplete(() => { _enableInput = true; });

            LabelJumpInfo.text = string.Empty;
        }

        /// <summary>
        /// Waits 100 to 149 whole seconds (int Random.Range excludes the max), then redraws until
        /// the index differs from the current one. That loop ends because there are four colors.
        /// The plane then fades to the new color over 2 s.
        /// </summary>
        private System.Collections.IEnumerator ChangeEnvColor()
        {
            while (true)
            {
                yield return new WaitForSeconds(Random.Range(100, 150));
                int nextColorIndex = -1;
                do
                {
                    nextColorIndex = Random.Range(0, _envColor.Length);
                } while (nextColorIndex == _currentEnvColor);
                _currentEnvColor = nextColorIndex;
                _matPlane.DOColor(_envColor[_currentEnvColor], 2f);
            }
        }
        /// <summary>
        /// 设置当前目标-- 把下一个目标
        /// </summary>
        public void SetCurrentStage()
        {
            // Must run before SpawnNextStage: spawning measures from _currentStage and overwrites
            // NextStage, so skipping this loses the reached stage.
            _currentStage = NextStage;
        }
        private void SpawnFirstTwoStage()
        {
            //刚开始直接生成 两个，在中间的，在第一行的
            //运行时的时候不是全为0

            _currentStage = SpawnStageByRange(0, 5);
            // The shadow sits half of the 0.75 footprint (0.375) toward -z and 0.01 above the
            // ground.
            Transform shadow = _poolShadow.GetShadow(_currentStage.StageType);
            shadow.localPosition = Vector3.back * 0.75f * 0.5f + Vector3.up * 0.01f;
            _currentStage.TransShadow = shadow;
            _currentStage.ScaleSize = 1f;
            _currentStage.transform.localPosition = Vector3.zero;
            // The second stage is placed at a fixed 1.7 along +x with no drop tween, so the first
            // jump always has the same gap.
            SpawnNextStageByRange(0, 5, 1.7f, false);
        }

        private void DoTrail()
        {
            // With 0.36 s as base: delay 0.036, each scale phase 0.09, half 0.18. The scale pulses
            // 5x2, 2x1.2, 3x1.7, then 0.7, while the root turns 60° twice about its local back
            // axis; the second turn lasts 0.144 s.
            float duration = 0.36f;
            float delayTime = duration * 0.1f;
            float durationShow = duration * 0.25f;
            _transTrailRoot.position = Player.transform.position;
            float durationTime = duration * 0.5f;
            // Along X the root is turned 90° about z; along Z it is also turned 270° about y, so
            // the trail faces the jump.
            if (IsXDirection)
            {
                _transTrailRoot.eulerAngles = Vector3.forward * 90;
            }
            else
            {
                _transTrailRoot.eulerAngles = Vector3.forward * 90 + Vector3.up * 270;
            }
            _transTrail.localScale = Vector3.one;
            DOTween.Sequence()
                .AppendInterval(delayTime)
                .AppendCallback(() => { _isShowTrail = true; _transTrailRoot.gameObject.SetActive(true); })
                .Insert(delayTime, _transTrail.DOScale(new Vector3(5, 2, 1), durationShow))
                .Insert(delayTime + durationShow, _transTrail.DOScale(new Vector3(2, 1.2f, 1), durationShow).SetEase(Ease.InCubic))
                .Insert(delayTime + durationTime, _transTrail.DOScale(new Vector3(3, 1.7f, 1), durationShow).SetEase(Ease.OutCirc))
                .Insert(delayTime + durationTime + durationShow, _transTrail.DOScale(Vector3.one * 0.7f, durationShow).SetEase(Ease.InCubic))
                .Insert(delayTime, _transTrailRoot.DOLocalRotate(Vector3.back * 60, durationTime, RotateMode.LocalAxisAdd).SetEase(Ease.Linear))
                .Insert(delayTime + durationTime, _transTrailRoot.DOLocalRotate(Vector3.back * 60, durationTime - delayTime, RotateMode.LocalAxisAdd).SetEase(Ease.OutCirc))
                .OnComplete(() =>
                {
                    _transTrailRoot.gameObject.SetActive(false);
                    _isShowTrail = false;
                });
        }

        private void Update()
        {
            // Only exactly one touch counts; with two or more, nothing is pressed or released.
            if (IsGameOver == false && _enableInput)
            {
                if (Input.touchCount == 1)
                {
                    if (Input.touches[0].phase == TouchPhase.Began)
                    {
                        OnPointDown();
                    }
                    // On the Ended frame OnPointUp clears _hasClicked first, so the holding step
                    // below skips that frame.
                    if (_hasClicked && Input.touches[0].phase == TouchPhase.Ended &&
                        Input.touches[0].phase != TouchPhase.Canceled)
                    {
                        OnPointUp();
                    }
                    if (_hasClicked)
                    {
                        OnPointHolding();
                    }
                }
            }
            if (_isUpdateScoreAnim)
            {
                UpdateScoreAnim();
            }
            if (_isShowTrail && _transTrailRoot != null && Player != null)
            {
                // A factor of deltaTime*30 (0.5 at 60 fps) makes the trail trail slightly behind
                // the player's TrailTarget.
                _transTrailRoot.position = Vector3.Lerp(_transTrailRoot.position, Player.TrailTarget.position, Time.deltaTime * 30);
            }

            // While the player waits on a stage, ChangeMode fires on it every 3 unscaled seconds,
            // because the timer is reset each time.
            if (IsGameOver == false && _enableInput && Time.unscaledTime - _arriveStageTime > 3f)
            {
                _currentStage.ChangeMode();
                _arriveStageTime = Time.unscaledTime;
            }
        }

        private void OnPointDown()
        {
            // A touch that starts on UI never sets _hasClicked, so its release and holding are
            // ignored too.
            if (MyUtils.IsClickOnUI())
                return;
            _hasClicked = true;
            Player.UseGravity(false);
            Player.ShowArriveParticle(false);
            _startTime = Time.unscaledTime;
            Player.ShowJumpParticle(true);
            PlayMusic(SoundDunxia, 0.6f);
        }
        private void OnPointUp()
        {
            // Stops the press sound that OnPointDown started.
            if(AudioMusic.isPlaying)
            {
                AudioMusic.volume = 0;
                AudioMusic.Stop();
            }
            UnshowScore();
            Player.ShowArriveAtCenterAnim(false);
            Player.ShowJumpParticle(false);
            ShowCenterPoint(false);
            DoTrail();
            // The press length in seconds drives Player.DoJump, which returns the distance it kept
            // for the info label.
            float pressSec = Time.unscaledTime - _startTime;
            _jumpInfoPressSec = pressSec;
            _jumpInfoJumpDistance = Player.DoJump(pressSec);
            // Stage and shadow spring back over 0.22 s from the squash that holding applied.
            _currentStage.transform.DOScaleY(1, 0.22f);
            _currentStage.TransShadow.DOScaleY(_currentStage.ScaleSize, 0.22f);

            // Input stays off until SpawnNextStage (or ReLive or Start) turns it on again.
            _enableInput = false;
            _hasClicked = false;
        }

        private void OnPointHolding()
        {
            Player.DoDunXia();
            // The stage's y scale drops 0.3 per second and stops at 0.5, which takes about 1.67 s
            // from 1.
            Vector3 scale = _currentStage.transform.localScale;
            scale.y += -0.3f * Time.deltaTime;
            scale.y = Mathf.Max(scale.y, 0.5f);
            _currentStage.transform.localScale = scale;

            // The shadow drops 0.18 per second and stops at 0.7*ScaleSize; from 1 with ScaleSize 1
            // it also takes about 1.67 s.
            scale = _currentStage.TransShadow.localScale;
            scale.y += -0.18f * Time.deltaTime;
            scale.y = Mathf.Max(scale.y, 0.7f*_currentStage.ScaleSize);
            _currentStage.TransShadow.localScale = scale;

            Vector3 pos = Player.TransParent.position;
            // Keeps the player on the squashed top: y scale 1 gives 0.66, the resting height of
            // the drop tween, and 0.5 gives 0.435.
            pos.y = _currentStage.transform.localScale.y * 0.45f + 0.21f;
            Player.TransParent.position = pos; 
        }

        public void ShowPianoParticle()
        {
            // Does nothing when no player is assigned.
            if (Player != null)
            {
                Player.ShowPianoParticle(true);
            }
        }

        public void SpawnNextStage()
        {
            // Below 20 points the pool range is 0 to 27, otherwise 0 to 33. From 20 points,
            // Random.Range(0,100) > 97 (only 98 or 99, a 2% chance) narrows it to 28 to 30.
            int fromIndex = 0;
            int toIndex = 33;
            if (_scoreTotal < 20)
            {
                toIndex = 27;
            }
            else
            {
                toIndex = 33;
            }
            if (_scoreTotal >= 20)
            {
                if (Random.Range(0, 100) > 97)
                {
                    fromIndex = 28;
                    toIndex = 30;
                }
            }
            // A distance of 0 makes SpawnNextStageByRange pick a random gap.
            SpawnNextStageByRange(fromIndex, toIndex, 0f);

            _enableInput = true;
            _arriveStageTime = Time.unscaledTime;
        }

        /// <summary>
        /// 生成下一个物件的方式(修改： 如果生成下一个物件的距离值已经定义，那么直接给这个距离即可，否则使用随机范围)
        /// </summary>
        /// <param name="fromIndex"></param>
        /// <param name="toIndex"></param>
        /// <param name="distanceDefine"></param>
        private void SpawnNextStageByRange(int fromIndex, int toIndex, float distanceDefine, bool showDownTween = true)
        {
            // NextStage is replaced at once, so the old reference must already have moved to
            // _currentStage.
            StageBase nextOne = SpawnStageByRange(fromIndex, toIndex);

            NextStage = nextOne;

            float nextScale = 1f;

            // Above 20 points, plain stages (CubeNormal, CylinderNormal, Unbrella) shrink:
            // Random.Range(6,11)/10 gives 0.6 to 1.0 in 0.1 steps, and above 120 points the floor
            // drops to 0.5.
            if (_scoreTotal > 20)
            {
                if (nextOne.StageType == E_StageType.CubeNormal || nextOne.StageType == E_StageType.CylinderNormal || nextOne.StageType == E_StageType.Unbrella)
                {
                    if (_scoreTotal > 120)
                    {
                        nextScale = Random.Range(5, 11) / 10f;
                    }
                    else
                    {
                        nextScale = Random.Range(6, 11) / 10f;
                    }
                }
            }
            NextStage.transform.localScale = new Vector3(nextScale, 1f, nextScale);

            // MoFang keeps transform scale 1, but 0.6 is used for ScaleSize, for the far end of
            // the gap and for the shadow.
            if (nextOne.StageType == E_StageType.MoFang)
            {
                nextScale = 0.6f;
            }
            NextStage.ScaleSize = nextScale;
            // The gap's near end is the two half-widths (scale.x*0.375) plus 0.2, and its far end
            // is (1-nextScale)*0.375+2. With both scales at 1 the gap is 0.95 to 2.0; with 1 and
            // 0.6 it is 0.8 to 2.15.
            if (distanceDefine == 0)
            {
                 _jumpInfoDistance = Random.Range(_currentStage.transform.localScale.x * 0.75f * 0.5f + NextStage.transform.localScale.x * 0.75f * 0.5f + 0.2f,
                   (1 - nextScale) * 0.75f * 0.5f + 2f);
                NextStagePos = _currentStage.transform.position + _direction * _jumpInfoDistance;
            }
            else
            {
                _jumpInfoDistance = distanceDefine;
                NextStagePos = _currentStage.transform.position + _direction * distanceDefine;
            }

            // The stage starts 5 units up so the drop tween brings it down to NextStagePos.
            NextStage.transform.position = NextStagePos + Vector3.up * 5;

            // The shadow starts 3 units toward +z and slides along z to its end spot while the
            // stage drops.
            Vector3 shadowStartPos = NextStagePos + Vector3.forward * 3 + Vector3.up * 0.01f;

            Vector3 shadowEndPos = Vector3.zero;
            //有些碟子比较特殊

            if (NextStage.StageType==E_StageType.Cup)
            {
                shadowEndPos = NextStagePos + nextScale * Vector3.back * 0.15f+ Vector3.up * 0.01f;
            }
            else
            if (NextStage.StageType == E_StageType.Unbrella)
            {
                shadowEndPos = NextStagePos + nextScale * Vector3.back * 0.17f + Vector3.up * 0.01f;
            }
            else
            {
                shadowEndPos = NextStagePos + nextScale * Vector3.back * 0.75f * 0.5f + Vector3.up * 0.01f;
            }

            Transform shadow = _poolShadow.GetShadow(NextStage.StageType);

            // Shadow x and y follow nextScale and z stays 1; holding later squashes y toward
            // 0.7*ScaleSize.
            shadow.localScale = Vector3.right * nextScale + Vector3.up * nextScale + Vector3.forward;

            NextStage.TransShadow = shadow;

            shadow.position = shadowStartPos;
            if (showDownTween)
            {
                // The drop takes 0.3 s, plays the landing sound if sound is on, then bounces to
                // 0.3 and 0.15, for 0.6 s in all. Snapping to NextStagePos afterwards removes
                // tween drift. The center tip is shown only then, so it attaches to a settled
                // stage.
                DOTween.Sequence()
                    .Append(NextStage.transform.DOLocalMoveY(0, 0.3f).SetEase(Ease.InCubic))
                    .AppendCallback(() =>
                    {
                        if (SeldeNex.SoundMgr.Sound)
                        {
                            AudioStageDown.Play();
                        }
                    })
                    .Append(NextStage.transform.DOLocalMoveY(0.3f, 0.1f))
                    .Append(NextStage.transform.DOLocalMoveY(0.0f, 0.1f).SetEase(Ease.InCubic))
                    .Append(NextStage.transform.DOLocalMoveY(0.15f, 0.05f))
                    .Append(NextStage.transform.DOLocalMoveY(0f, 0.05f).SetEase(Ease.InCubic))
                    .OnComplete(() =>
                    {
                        NextStage.transform.position = NextStagePos;
                        if (_isArriveAtCenter)
                        {
                            ShowCenterPoint(true);
                        }
                    });

                // The shadow mirrors the drop on z with the same 0.6 s timing and bounces of 0.1
                // and 0.05, then snaps to its end spot.
                DOTween.Sequence()
                    .Append(shadow.DOLocalMoveZ(shadowEndPos.z, 0.3f).SetEase(Ease.InCubic))
                    .Append(shadow.DOLocalMoveZ(shadowEndPos.z + 0.1f, 0.1f))
                    .Append(shadow.DOLocalMoveZ(shadowEndPos.z, 0.1f).SetEase(Ease.InCubic))
                    .Append(shadow.DOLocalMoveZ(shadowEndPos.z + 0.05f, 0.05f))
                    .Append(shadow.DOLocalMoveZ(shadowEndPos.z, 0.05f).SetEase(Ease.InCubic))
                    .OnComplete(() =>
                    {
                        shadow.localPosition = shadowEndPos;
                    });
            }
            else
            {
                // Instant placement, used for the opening pair.
                NextStage.transform.position = NextStagePos;
                shadow.localPosition = shadowEndPos;
                if (_isArriveAtCenter)
                {
                    ShowCenterPoint(true);
                }
            }

        }

        /// <summary>
        /// 显示中心点箭头
        /// </summary>
        /// <param name="show"></param>
        private void ShowCenterPoint(bool show)
        {
            // The tip is instantiated once in Awake and moved between stages by reparenting, never
            // by making a new one.
            if (_goArriveCenterTip == null)
            {
                return;
            }
            _goArriveCenterTip.SetActive(show);
            if (show)
            {
                if (NextStage != null)
                {
                    // The tip sits 0.46 above the next stage's origin, turned 90° about x and
                    // scaled to 0.1.
                    _goArriveCenterTip.transform.SetParent(NextStage.transform, false);
                    _goArriveCenterTip.transform.localPosition = Vector3.up * 0.46f;
                    _goArriveCenterTip.transform.localEulerAngles = Vector3.right * 90;
                    _goArriveCenterTip.transform.localScale = Vector3.one * 0.1f;
                }
                else
                {
                    // With no NextStage there is nothing to mark, so the tip stays hidden.
                    _goArriveCenterTip.SetActive(false);
                }

            }
        }

        /// <summary>
        /// 随机从范围里边生成一个碟子
        /// </summary>
        /// <param name="fromIndex"></param>
        /// <param name="toIndex"></param>
        private StageBase SpawnStageByRange(int fromIndex, int toIndex)
        {
            // The pool picks the stage type from the index range.
            return _poolStage.SpawnStage(fromIndex, toIndex);
        }
        /// <summary>
        /// //随机方向
        /// </summary>
        public void RandomDirection()
        {
            // Random.Range(0,100) gives 0 to 99; 51 to 99 is 49 values, so +x comes up 49% of the
            // time and +z 51%.
            int randomNum = Random.Range(0, 100);
            if (randomNum > 50)
            {
                _direction = Vector3.right;
            }
            else
            {
                _direction = Vector3.forward;
            }
        }
        /// <summary>
        /// 移动主摄像机
        /// </summary>
        public void MoveCamera()
        {
            // NextStagePos changes only when a stage spawns: called before the next spawn, the
            // camera centers on the stage just reached; called after it, on the new target. The
            // move takes 1 s.
            if (IsXDirection)
            {
                TransCamera.DOMove(NextStagePos + _cameraRelativePositionX, 1f);
            }
            else
            {
                TransCamera.DOMove(NextStagePos + _cameraRelativePositionZ, 1f);
            }
            Vector3 startPos = Player.transform.position;
            // The ground plane is recentred under the player at y 0.
            startPos.y = 0;
            _transPlane.position = startPos;
        }

        public void AddScore(Vector3 hitPoint)
        {
            // Only the horizontal distance from _currentStage's center counts, so SetCurrentStage
            // must already point at the landed stage. Under 0.06 is a center hit.
            hitPoint.y = 0;
            Vector3 pos = _currentStage.transform.position;
            pos.y = 0;
            float distance = Vector3.Distance(hitPoint, pos);
            if (distance < 0.06f)
            {
                _isArriveAtCenter = true;
                if (_lastReward == 1)
                {
                    _lastReward = 2;
                }
                else
                {
                    _lastReward += 2;
                }
                // The chain 2, 4, 6 stays even, so it reaches exactly 1024 on the 512th center hit
                // in a row and stays there.
                if (_lastReward >= 1024)
                {
                    _lastReward = 1024;
                }
                Player.ShowArriveAtCenterAnim(true);
                if (SeldeNex.SoundMgr.Sound)
                {
                    AudioArriveCenter.Play();
                }

            }
            else
            {
                // Any off-center landing resets the chain to 1 and stops the tip from showing on
                // the next stage.
                _isArriveAtCenter = false;
                _lastReward = 1;
            }

            LabelJumpInfo.text = string.Format("箱子距离：{0}\n秒数：{1}\n跳跃距离：{2}", _jumpInfoDistance, _jumpInfoPressSec, _jumpInfoJumpDistance);

            // The added points are the current _lastReward, and the floating label shows the same
            // value.
            _scoreTotal += _lastReward;
            LabelTotalScore.text = _scoreTotal.ToString();
            ShowScoreAnim();
        }
        /// <summary>
        /// Adds a bonus without touching _lastReward or the center chain.
        /// </summary>
        public void AddScore(int score)
        {
            _scoreTotal += score;
            LabelTotalScore.text = _scoreTotal.ToString();
            ShowAnotherScoreAnim(score);
        }

        /// <summary>
        /// Resumes after game over without resetting score, reward chain, stages, direction or
        /// camera; only the player, effects, UI and input are reset.
        /// </summary>
        public void ReLive()
        {
            // DOTween.Clear kills every running tween, including stage drops and camera moves
            // still in flight.
            DOTween.Clear(false);
            SoundToggle.isOn = !SeldeNex.SoundMgr.Sound;
            SoundToggle.onValueChanged.AddListener((isOn) => { SeldeNex.SoundMgr.Sound = !isOn; });
            PlayMusic(SoundStart);
            _enableInput = false;
            IsGameOver = false;
            _hasClicked = false;
            _arriveStageTime = Time.unscaledTime;

            //开始游戏的时候player下落
            Transform playerParent = Player.transform.parent;
            Player.Init();
            Rigidbody playerRig = Player.GetComponent<Rigidbody>();
            // The player's Rigidbody is frozen as kinematic with no gravity and zero velocity, so
            // physics from the failed jump stops.
            playerRig.isKinematic = true;
            playerRig.useGravity = false;
            playerRig.velocity = Vector3.zero;
            playerRig.angularVelocity = Vector3.zero;

            ShowCenterPoint(false);
            _transTrailRoot.gameObject.SetActive(false);
            _uiPlayAgainUI.gameObject.SetActive(false);
            
            _poolShadow.Init();
            _uiPlayAgainUI.Init();

            _isShowTrail = false;
            LabelTotalScore.gameObject.SetActive(true);
            LabelScore.gameObject.SetActive(false);
            _isArriveAtCenter = false;
            _enableInput = false;

            // Unlike Start, the player's parent is not raised first, so the same 1.1 s tween runs
            // from wherever the player is.
            DOTween.Sequence()
                .AppendInterval(0.2f)
                .Append(playerParent.DOLocalMoveY(0.66f, 0.4f).SetEase(Ease.InCubic))
                .Append(playerParent.DOLocalMoveY(1.01f, 0.15f))
                .Append(playerParent.DOLocalMoveY(0.66f, 0.15f).SetEase(Ease.InCubic))
                .Append(playerParent.DOLocalMoveY(0.81f, 0.1f))
                .Append(playerParent.DOLocalMoveY(0.66f, 0.1f).SetEase(Ease.InCubic))
                .OnComplete(() => { _enableInput = true; });

            LabelJumpInfo.text = string.Empty;
        }

        public void OnGameOver(float waitTime = 0.3f)
        {
            // Setting this at once stops touch input and the idle timer during the delay.
            IsGameOver = true;
            PlayMusic(SoundEnd);
            // Invoke finds DoGameOver by its name as a string, so renaming that method breaks this
            // call without a compile error.
            Invoke("DoGameOver", waitTime);
        }

        private void DoGameOver()
        {
            // Shows the replay panel with the total and hides the running total label.
            _uiPlayAgainUI.SetScore(_scoreTotal);
            _uiPlayAgainUI.gameObject.SetActive(true);
            LabelTotalScore.gameObject.SetActive(false);
            #region 弹出插屏

            // The ads call is passed null.
            SELVADORAds.ShowInterstitialForSafe(null);
            #endregion
        }

        #region 得分动画
        private void ShowScoreAnim()
        {
            // Starts the 1-second float of "+reward" that Update drives through UpdateScoreAnim.
            _isUpdateScoreAnim = true;
            _scoreAnimStartTime = Time.unscaledTime;
            LabelScore.text = "+" + _lastReward;
        }
        /// <summary>
        /// 显示额外获得的分数动画
        /// </summary>
        /// <param name="score"></param>
        private void ShowAnotherScoreAnim(int score)
        {
            // Same float as ShowScoreAnim, but with the bonus value in the text.
            _isUpdateScoreAnim = true;
            _scoreAnimStartTime = Time.unscaledTime;
            LabelScore.text = "+" + score;
        }
        private void UpdateScoreAnim()
        {
            // t is the unscaled time since the float started; once it passes 1 the flag clears,
            // but this frame still draws the end state.
            if (Time.unscaledTime - _scoreAnimStartTime > 1)
            {
                _isUpdateScoreAnim = false;
            }
            LabelScore.gameObject.SetActive(true);
            Vector2 pos = RectTransformUtility.WorldToScreenPoint(_camera, Player.TransParent.position);
            // Vector2.Lerp and Color.Lerp clamp t to 0..1. At t = 0.5 the label is 100 px above
            // the player's screen point and half faded; at t = 1 it is 200 px up and fully
            // transparent.
            LabelScore.transform.position = pos + Vector2.Lerp(Vector2.zero, Vector2.up * 200, Time.unscaledTime - _scoreAnimStartTime);
            LabelScore.color = Color.Lerp(_colorScoreFrom, _colorScoreEnd, Time.unscaledTime - _scoreAnimStartTime);
        }
        private void UnshowScore()
        {
            // Runs on release, so the old label is hidden before the next jump.
            _isUpdateScoreAnim = false;
            LabelScore.gameObject.SetActive(false);
        }

        #endregion
        private void OnDestroy()
        {
            // Keeps Instance from pointing at a destroyed manager.
            Instance = null;
        }

        public void ReStartGame()
        {
            // Awake is not run again, so the pools, cached objects and color loop carry over; only
            // the stage pool data is cleared first.
            _poolStage.ClearData();
            DOTween.Clear(false);
            Start();
        }



        private void OnBtnBackHomeClick()
        {
            // Input is turned off before the Hall scene loads, so no touch starts a jump
            // meanwhile.
            _enableInput = false;
            SceneMgr.Instance.LoadSceneAsync(E_SceneType.Hall, true);
        }

    }

}
