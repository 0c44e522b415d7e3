/*
 * Runs the coin-paid revive button on the game-over panel. OnEnable shows the price, reliveTime
 * times reliveCoin, and disables the button if the balance is short. A click opens the tip dialog;
 * confirming rechecks the balance, charges it, sets isRelive, doubles reliveTime and asks
 * GameManager to resume before hiding the panel.
 */
using MiniGames.Tower;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine.SceneManagement;

public class Tower_ButtonRelive : MonoBehaviour
{

    public Text textCoins;
    public Text textContent;
    public Text counterText;
    Button buttonRelive;
    public Transform uiPlayAgainPanel;


    // Use this for initialization
    private void Awake()
    {
        this.buttonRelive = GetComponent<Button>();
        buttonRelive.onClick.AddListener(ButtonRelive_OnClick);
    }

    //点击按钮复活
    void ButtonRelive_OnClick()
    {
        // 弹出弹框
        GameManager.Instance.tipUI.gameObject.SetActive(true);
        // The balance is checked again on confirm because it may have changed since OnEnable; a
        // short balance sends a LackCoin notice through ShowDialog.
        EventDispatcher.TriggerEvent<string, string, DelPositive, DelNegative>(GameCore.EMessageType.ShowTip, LanguageDefine.Get(LanguageKey.Tips), string.Format(LanguageDefine.Get(LanguageKey.Revive), ReliveData.reliveCoin * ReliveData.reliveTime + "(" + CoinEntity.Instance.coin + ")"), new DelPositive(() =>
        {
            // 点击确定后进行处理
            if (CoinEntity.Instance.coin >= ReliveData.reliveCoin* ReliveData.reliveTime)
            {
                //扣除金币
                CoinSystem.instance.SubCoin(ReliveData.reliveCoin * ReliveData.reliveTime);
                //关闭弹框
                GameManager.Instance.tipUI.gameObject.SetActive(false);
                //通知可以复活
                ReliveData.isRelive = true;

                //复活
                Relive();
            }
            else
            {
                // 弹出弹框
                EventDispatcher.TriggerEvent<string, string, DelPositive>(GameCore.EMessageType.ShowDialog, LanguageDefine.Get(LanguageKey.Tips), LanguageDefine.Get(LanguageKey.LackCoin), null);
            }

        }), null);
    }


    // 实现复活功能
    void Relive()
    {
        //下次花费翻倍
        ReliveData.reliveTime *= 2;
        // With reliveCoin 50 and reliveTime 1, this revive cost 50 and the next costs 100. Because
        // isRelive is now set, the video revive button stays disabled the next time it is enabled.
        GameManager.Instance.OnReliveButton();
        this.counterText.gameObject.SetActive(true);
        this.uiPlayAgainPanel.gameObject.SetActive(false);
    }

    //检查金币数量是否足够
    void CheckCoin()
    {
        //显示金币拥有数
        textContent.text = string.Format(LanguageDefine.Get(LanguageKey.Revive), ReliveData.reliveTime * ReliveData.reliveCoin);
        textCoins.text = string.Format("{0}", CoinEntity.Instance.coin);
        if (CoinEntity.Instance.coin < ReliveData.reliveTime * ReliveData.reliveCoin)
        {
            this.buttonRelive.interactable = false;
        }
        else
        {
            this.buttonRelive.interactable = true;
        }
    }
    private void OnEnable()
    {
        //检查金币
        CheckCoin();
    }
}
