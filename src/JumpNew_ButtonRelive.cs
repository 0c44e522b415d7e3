/*
 * Runs the paid revive offer after a failed jump round. On enable it shows the price and balance,
 * and it disables the button if the player cannot pay. A click raises a confirm tip, and the tip's
 * callback either charges the coins and calls Relive or reports the shortage. The price is
 * ReliveData.reliveCoin times the static ReliveData.reliveTime, which Awake resets to 1.
 */
using GameCore;
using UnityEngine;
using UnityEngine.UI;
using MiniGamesJump;
/// <summary>
/// 上一局失败了，玩家是否复活
/// </summary>
public class JumpNew_ButtonRelive : MonoBehaviour
{
    public Transform uiPlayerAgainPanel;
    public Transform playerParent;
    private Button buttonRelive;
    public Text textContent;
    public Text textCoins;
    void Awake()
    {
        buttonRelive = GetComponent<Button>();
        buttonRelive.onClick.AddListener(ButtonRelive_OnClick);
        ReliveData.reliveTime = 1;
    }
    void ButtonRelive_OnClick()
    {
        MiniGamesJump.GameMgr.Instance.tipUI.gameObject.SetActive(true);
        EventDispatcher.TriggerEvent<string, string, DelPositive, DelNegative>(GameCore.EMessageType.ShowTip, LanguageDefine.Get(LanguageKey.Tips), string.Format(LanguageDefine.Get(LanguageKey.Revive), ReliveData.reliveCoin * ReliveData.reliveTime + "(" + CoinEntity.Instance.coin + ")"), delegate {
            // The balance is checked again when the tip is confirmed, not only when the panel
            // opened. With price 20 and balance 35, the amount passed into the tip text is
            // "20(35)" and the charge goes ahead.
            if (CoinEntity.Instance.coin >= (ReliveData.reliveCoin * ReliveData.reliveTime))
            {
                CoinSystem.instance.SubCoin(ReliveData.reliveCoin * ReliveData.reliveTime, null);
                MiniGamesJump.GameMgr.Instance.tipUI.gameObject.SetActive(false);
                // Setting isRelive also makes PuzzleBall_ButtonGetHint hide its hint button the
                // next time it is enabled.
                ReliveData.isRelive = true;
                Relive();
            }
            else
            {
                EventDispatcher.TriggerEvent<string, string, DelPositive>(GameCore.EMessageType.ShowDialog, LanguageDefine.Get(LanguageKey.Tips), LanguageDefine.Get(LanguageKey.LackCoin), null);
            }
        }, null);
    }
    void Relive()
    {
        // The multiplier is doubled before respawning, so successive revives cost 20, then 40,
        // then 80 with reliveCoin at 20.
        ReliveData.reliveTime *= 2;
        float x = JumpPlayer.beforePos.x;
        float y = 5f;
        float z = JumpPlayer.beforePos.z;
        playerParent.localPosition = new Vector3(x, y, z);
        playerParent.GetChild(0).localEulerAngles = new Vector3(0, 0, 0);
        MiniGamesJump.GameMgr.Instance.ReLive();
        uiPlayerAgainPanel.gameObject.SetActive(false);
    }
    void CheckCoin()
    {
        textContent.text = string.Format(LanguageDefine.Get(LanguageKey.Revive), ReliveData.reliveTime * ReliveData.reliveCoin);
        textCoins.text = string.Format("{0}", CoinEntity.Instance.coin);

        if (CoinEntity.Instance.coin < ReliveData.reliveTime * ReliveData.reliveCoin)
            buttonRelive.interactable = false;
        else
            buttonRelive.interactable = true;
    }
    void OnEnable()
    {
        CheckCoin();
    }
}
