/*
 * Handles the coin-paid revive button on the game-over panel. OnEnable shows the price, reliveCoin
 * times reliveTime, and disables the button when the balance is short. A click shows the tip
 * dialog through EventDispatcher; its confirm callback rechecks coins, charges them and resumes
 * the game. The multiplier and flags are static in ReliveData, so a rising price carries across
 * panel openings.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.Events;
using MiniGames.Snake2;

public class Snake_ButtonRelive : MonoBehaviour
{

    public Text textContent;
    public Text textCoins;
    public GameObject uiPlayAgainPanel;

    Button buttonRelive;


    // Use this for initialization
    private void Awake()
    {
        this.buttonRelive = this.GetComponent<Button>();
        this.buttonRelive.onClick.AddListener(ButtonRelive_OnClick);
    }

    //点击按钮复活
    void ButtonRelive_OnClick()
    {
        // 弹出弹框
        GameController.Instance.tipUI.gameObject.SetActive(true);
        // The balance is appended to the price string: reliveCoin 50, reliveTime 2 and 250 coins
        // put "100(250)" into {0}.
        EventDispatcher.TriggerEvent<string, string, DelPositive, DelNegative>(GameCore.EMessageType.ShowTip, LanguageDefine.Get(LanguageKey.Tips), string.Format(LanguageDefine.Get(LanguageKey.Revive), ReliveData.reliveCoin * ReliveData.reliveTime + "(" + CoinEntity.Instance.coin + ")"), new DelPositive(() =>
        {
            // 点击确定后进行处理
            if (CoinEntity.Instance.coin >= ReliveData.reliveCoin* ReliveData.reliveTime)
            {
                //扣除金币
                CoinSystem.instance.SubCoin(ReliveData.reliveCoin * ReliveData.reliveTime);
                //关闭弹框
                GameController.Instance.tipUI.gameObject.SetActive(false);
                //通知可以复活
                ReliveData.isGameSnakeRelive = true;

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
        ReliveData.isGameSnakeRelive = true;

        // The score is saved before ContinueGame. reliveTime has just doubled, so with reliveCoin
        // 50 the next revive costs twice what this one did.
        ReliveData.gameSnakeScore = ScoreManager.Instance.Score;
        GameController.Instance.ContinueGame();
        uiPlayAgainPanel.SetActive(false);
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
