/*
 * Sets up the game-selection hall. Awake finds the store button and each game's button under fixed
 * child paths, subscribes to InitCoin and UnLockedGame events through the static EventDispatcher,
 * and adds a CoinSystem component. Every game button is shown unlocked right away by clearing its
 * tint and hiding its ImageLock child. The coin label is refreshed on enable, on each InitCoin
 * event, and after a flagged offline payment, which Update polls every frame.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using BelteLio.Ads;

public class HallUIController : MonoBehaviour
{
    #region UI property

    /// <summary>
    /// The text coin.
    /// </summary>
    public Text textCoin;

    /// <summary>
    /// The button store.
    /// </summary>
    private Button buttonStore;

    /// <summary>
    /// The dic game button.
    /// </summary>
    private Dictionary<EGameId, Button> dicGameButton;

    #endregion

    #region Awake && Start method

    // Use this for initialization
    private void Awake()
    {
        // Order matters here: InitListenerOnAwake ends with UnLockAllGame, which walks
        // dicGameButton, so InitDataOnAwake must already have filled the dictionary.
        InitUIOnAwake();
        InitDataOnAwake();
        InitListenerOnAwake();
        gameObject.AddComponent<CoinSystem>();
    }

    private void InitDataOnAwake()
    {
        dicGameButton = new Dictionary<EGameId, Button>();
        // Each path must exist and carry a Button. A missing child makes Find return null and
        // GetComponent throw, and adding the same EGameId twice throws ArgumentException.
        dicGameButton.Add(EGameId.Jump, transform.Find("Scroll View/Viewport/Content/AreaOne/ButtonJump").GetComponent<Button>());
        dicGameButton.Add(EGameId.Tower, transform.Find("Scroll View/Viewport/Content/AreaTwo/ButtonTower").GetComponent<Button>());
        dicGameButton.Add(EGameId.WELVELIA, transform.Find("Scroll View/Viewport/Content/AreaTwo/ButtonWELVELIA").GetComponent<Button>());
        dicGameButton.Add(EGameId.Game2048, transform.Find("Scroll View/Viewport/Content/AreaOne/Button2048").GetComponent<Button>());
        dicGameButton.Add(EGameId.Knife, transform.Find("Scroll View/Viewport/Content/AreaOne/ButtonKnife").GetComponent<Button>());
        dicGameButton.Add(EGameId.Star, transform.Find("Scroll View/Viewport/Content/AreaOne/ButtonStar").GetComponent<Button>());
        dicGameButton.Add(EGameId.PuzzleBall, transform.Find("Scroll View/Viewport/Content/AreaOne/ButtonPuzzleBall").GetComponent<Button>());
        dicGameButton.Add(EGameId.Snake, transform.Find("Scroll View/Viewport/Content/AreaOne/ButtonSnake").GetComponent<Button>());
        dicGameButton.Add(EGameId.TQWZ, transform.Find("Scroll View/Viewport/Content/AreaTwo/ButtonTQWZ").GetComponent<Button>());

        dicGameButton.Add(EGameId.KXTYT, transform.Find("Scroll View/Viewport/Content/AreaThree/ButtonKXTYT").GetComponent<Button>());
        dicGameButton.Add(EGameId.QCZJ, transform.Find("Scroll View/Viewport/Content/AreaThree/ButtonQCZJ").GetComponent<Button>());
        dicGameButton.Add(EGameId.QCYX, transform.Find("Scroll View/Viewport/Content/AreaThree/ButtonQCYX").GetComponent<Button>());
        dicGameButton.Add(EGameId.BLOCK, transform.Find("Scroll View/Viewport/Content/AreaThree/ButtonBLOCK").GetComponent<Button>());
        dicGameButton.Add(EGameId.CANDY, transform.Find("Scroll View/Viewport/Content/AreaThree/ButtonCANDY").GetComponent<Button>());
        dicGameButton.Add(EGameId.BICYCLE, transform.Find("Scroll View/Viewport/Content/AreaThree/ButtonBICYCLE").GetComponent<Button>());
    }

    /// <summary>
    /// Inits the ui on awake.
    /// </summary>
    private void InitUIOnAwake()
    {
        buttonStore = transform.Find("ButtonStore").GetComponent<Button>();
    }

    /// <summary>
    /// Inits the listener on awake.
    /// </summary>
    private void InitListenerOnAwake()
    {
        EventDispatcher.AddListener(GameCore.EMessageType.InitCoin, InitCoin);
        EventDispatcher.AddListener<EGameId>(GameCore.EMessageType.UnLockedGame, UnLockedGame);
        UnLockAllGame();
    }

    /// <summary>
    /// Runs after Awake on the first activation, so textCoin shows the balance before any event
    /// arrives.
    /// </summary>
    private void OnEnable()
    {
        InitCoin();
    }

    // The dispatcher outlives the hall, so a destroyed hall must not stay registered.
    private void OnDestroy()
    {
        EventDispatcher.RemoveListener(GameCore.EMessageType.InitCoin, InitCoin);
        EventDispatcher.RemoveListener<EGameId>(GameCore.EMessageType.UnLockedGame, UnLockedGame);
    }

    #endregion

    /// <summary>
    /// 初始化金币数量
    /// </summary>
    private void InitCoin()
    {
        textCoin.text = "" + CoinEntity.Instance.coin;
    }

    /// <summary>
    /// 解锁游戏
    /// </summary>
    /// <param name="eGameId"></param>
    void UnLockedGame(EGameId eGameId)
    {
        // An id with no button in the map only logs an error and leaves the hall unchanged.
        if (dicGameButton.ContainsKey(eGameId))
        {
            // Opaque white leaves the button's sprite colours untinted.
            dicGameButton[eGameId].image.color = new Color(1, 1, 1, 1);
            dicGameButton[eGameId].transform.Find("ImageLock").gameObject.SetActive(false);
        }
        else
        {
            Debug.LogError("不存在" + eGameId);
        }
    }

    /// <summary>
    /// 解锁所有的游戏
    /// </summary>
    void UnLockAllGame()
    {
        foreach (var item in dicGameButton)
        {
            item.Value.image.color = new Color(1, 1, 1, 1);
            item.Value.transform.Find("ImageLock").gameObject.SetActive(false);
        }
    }

	private void Update()
	{
		// The flag is polled every frame. SetPayOffline(false) at the end makes this block run
		// once each time the flag is raised.
		if (SELVADORAds.IsPayOffline)
		{
			GameObject go = (GameObject)Instantiate(Resources.Load("BelteLio_TipUI_pay"));
			// Passing worldPositionStays as false keeps the prefab's local layout under the
			// GamesBoxHall object, which is found by name.
			go.transform.SetParent(GameObject.Find("GamesBoxHall").transform, false);
			InitCoin();
			EventDispatcher.TriggerEvent(GameCore.EMessageType.RefreshShopCoin);
			// Overwrites the label that InitCoin just set with the PlayerPrefs Coin value, which
			// is 0 if that key is absent.
			textCoin.text = PlayerPrefs.GetInt("Coin").ToString();
			SELVADORAds.SetPayOffline(false);
		}
	}
}
