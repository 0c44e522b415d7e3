/*
 * Drives the coin-paid revive button on the 2048 game-over screen. The price is reliveCoin times
 * reliveTime. OnEnable refreshes the price text and disables the button when the player holds
 * fewer coins than that price. A click raises a ShowTip event whose confirm callback either
 * deducts the price and reloads the Game2048 scene through SceneMgr, or raises a ShowDialog event
 * when coins are short. Each paid revive doubles reliveTime, so the price rises with every revive.
 */
using UnityEngine;
using UnityEngine.UI;
using BelteLio.Ads;

public class Game2048_ButtonRelive : MonoBehaviour
{
    /// <summary>
    /// The text content.
    /// </summary>
    public Text textContent;

    /// <summary>
    /// The text coins.
    /// </summary>
    public Text textCoins;

    /// <summary>
    /// The mgr2048.
    /// </summary>
    private GameMgr2048 mgr2048;

    /// <summary>
    /// The game manager.
    /// </summary>
    public GameObject gameManager;

    /// <summary>
    /// The button relive.
    /// </summary>
    private Button buttonRelive;

	// Use this for initialization
    private void Awake()
    {
        mgr2048 = gameManager.GetComponent<GameMgr2048>();
        buttonRelive = GetComponent<Button>();
        buttonRelive.onClick.AddListener(ButtonRelive_OnClick);

    }

    /// <summary>
    /// Opens the confirm dialog for a revive paid with coins.
    /// </summary>
    public void ButtonRelive_OnClick()
    {
        GameMgr2048.instance.tipUI.gameObject.SetActive(true);
        // The text argument shows the price followed by the current balance in brackets; for
        // example, reliveCoin 50 and reliveTime 1 with 120 coins give "50(120)". The balance is
        // checked again inside the callback because the callback runs only later, on confirm.
        EventDispatcher.TriggerEvent<string, string, DelPositive, DelNegative>(GameCore.EMessageType.ShowTip, LanguageDefine.Get(LanguageKey.Tips), string.Format(LanguageDefine.Get(LanguageKey.Revive), ReliveData.reliveCoin * ReliveData.reliveTime + "(" + CoinEntity.Instance.coin + ")"), () =>
        {
			if (CoinEntity.Instance.coin >= ReliveData.reliveCoin * ReliveData.reliveTime)
			{
				CoinSystem.instance.SubCoin(ReliveData.reliveCoin * ReliveData.reliveTime, null);
				GameMgr2048.instance.tipUI.gameObject.SetActive(false);
				ReliveData.isGame2048Relive = true;
				Relive();
			}
			else
			{
				EventDispatcher.TriggerEvent<string, string, DelPositive>(GameCore.EMessageType.ShowDialog, LanguageDefine.Get(LanguageKey.Tips), LanguageDefine.Get(LanguageKey.LackCoin), null);
			}
		}, null);
    }

    /// <summary>
    /// Checks the coin.
    /// </summary>
    void CheckCoin()
    {
        textContent.text = string.Format(LanguageDefine.Get(LanguageKey.Revive), ReliveData.reliveTime * ReliveData.reliveCoin);
        textCoins.text = string.Format("{0}", CoinEntity.Instance.coin);

        if (CoinEntity.Instance.coin < ReliveData.reliveTime * ReliveData.reliveCoin)
        {
            buttonRelive.interactable = false;
        }
        else
        {
            buttonRelive.interactable = true;
        }
    }

    /// <summary>
    /// Relive this instance.
    /// </summary>
    void Relive()
    {
        if (SceneMgr.Instance != null)
        {
            // Doubles the price of the next revive: 50 coins at reliveTime 1 becomes 100, then
            // 200.
            ReliveData.reliveTime *= 2;
            ReliveData.isGame2048Relive = true;
            mgr2048.SaveTotalScore();
            SceneMgr.Instance.LoadSceneAsync("Game2048", true);
        }
        else
        {
            DebugUtil.Error("从_Init场景启动", true);
        }
    }

    void OnEnable()
    {
        CheckCoin();
    }
}
