/*
 * Offers a paid revive whose price is ReliveData.reliveCoin times ReliveData.reliveTime. A
 * confirmation tip is raised through EventDispatcher, and its positive callback spends the coins
 * through CoinSystem before replaying via the canvas UIManager. Each paid revive doubles
 * reliveTime. With reliveCoin 10, the first revive costs 10 and the next costs 20.
 */
using UnityEngine;
using UnityEngine.UI;
using AppAdvisory.BallX;
using GameCore;

public class BallTQWZ_ButtonRelive : MonoBehaviour {
    public GameObject uiPlayAgainPanel;
    public GameObject canvas;
    UIManager uiMgr;
    Button buttonRelive;
    public Text textContent;
    public Text textCoins;
    void Awake () {
        buttonRelive = GetComponent<Button>();
        uiMgr = canvas.GetComponent<UIManager>();
        buttonRelive.onClick.AddListener(ButtonRelive_OnClick);
    }

    void ButtonRelive_OnClick()
    {
        GameManager.instance.tipUI.gameObject.SetActive(true);
        // The message shows the price with the current balance in parentheses, for example 20(35).
        // The balance is checked again inside the callback, when the player confirms.
        EventDispatcher.TriggerEvent<string, string,DelPositive,DelNegative>(EMessageType.ShowTip, LanguageDefine.Get(LanguageKey.Tips), string.Format(LanguageDefine.Get(LanguageKey.Revive), (ReliveData.reliveCoin *ReliveData.reliveTime)+"("+CoinEntity.Instance.coin+")"), ()=> {
            if (CoinEntity.Instance.coin >= ReliveData.reliveCoin* ReliveData.reliveTime)
            {
                CoinSystem.instance.SubCoin(ReliveData.reliveCoin * ReliveData.reliveTime);
                GameManager.instance.tipUI.gameObject.SetActive(false);
                ReliveData.isBallTQWZRelive = true;
                Relive();
            }
            else
            {
                // When coins are short, a separate dialog is raised and the tip stays open.
                EventDispatcher.TriggerEvent<string, string, DelPositive>(EMessageType.ShowDialog, LanguageDefine.Get(LanguageKey.Tips),LanguageDefine.Get(LanguageKey.LackCoin), null);
            }
        }, null);
    }

    void CheckCoin()
    {
        textContent.text = string.Format(LanguageDefine.Get(LanguageKey.Revive), ReliveData.reliveTime * ReliveData.reliveCoin);
        textCoins.text = string.Format("{0}", CoinEntity.Instance.coin);
        // The button is disabled when the balance is below the price. A balance exactly equal to
        // the price still enables it.
        if (CoinEntity.Instance.coin < ReliveData.reliveTime * ReliveData.reliveCoin)
        {
            buttonRelive.interactable = false;
        }
        else
        {
            buttonRelive.interactable = true;
        }
    }

    void Relive()
    {
        ReliveData.isBallTQWZRelive = true;
        // Doubling here makes each later revive in the same ReliveData state cost twice as much:
        // 1, 2, 4 times reliveCoin.
        ReliveData.reliveTime = ReliveData.reliveTime * 2;
        uiMgr.OnReplayButton();
    }

    void OnEnable()
    {
        CheckCoin();
    }
}
