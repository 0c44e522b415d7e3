/*
 * Runs a reusable modal that either asks a two-button question (ShowTip) or shows a one-button
 * notice (ShowDialog), driven by EventDispatcher messages. Awake finds its child texts and buttons
 * by path and subscribes, so the object must have been active once before any message can reach
 * it; OnDestroy unsubscribes. Each show rewires the buttons with the caller's callbacks, falling
 * back to CloseTip, and deactivating resets the texts and listeners.
 */
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.Events;

public class TipUI : MonoBehaviour
{

    Text textTitle;
    Text textContent;
    Button buttonPositive;
    Button buttonNegative;
    Button buttonConfirm;

    void Awake()
    {
        InitUIOnAwake();
        InitListenerOnAwake();
    }

    void InitUIOnAwake()
    {
        // The paths are fixed. A renamed or moved child makes Find return null and the
        // GetComponent call throw, which stops Awake before the listeners are added.
        textTitle = transform.Find("Panel/TextTitle").GetComponent<Text>();
        textContent = transform.Find("Panel/TextContent").GetComponent<Text>();
        buttonPositive = transform.Find("Panel/ButtonPositive").GetComponent<Button>();
        buttonNegative = transform.Find("Panel/ButtonNegative").GetComponent<Button>();
        buttonConfirm = transform.Find("Panel/ButtonConfirm").GetComponent<Button>();

    }

    void InitListenerOnAwake()
    {
        EventDispatcher.AddListener<string, string>(GameCore.EMessageType.InitTipButtonText, InitTipButtontext);
        EventDispatcher.AddListener<string, string, DelPositive, DelNegative>(GameCore.EMessageType.ShowTip, ShowTip);
        EventDispatcher.AddListener<string, string,DelPositive>(GameCore.EMessageType.ShowDialog, ShowDialog);
        EventDispatcher.AddListener(GameCore.EMessageType.CloseTip, CloseTip);
    }

    /// <summary>
    /// Clearing listeners on disable keeps callbacks from a closed dialog from firing when it is
    /// reopened; the texts fall back to placeholders.
    /// </summary>
    private void OnDisable()
    {
        //恢复初始状态
        textTitle.text = "提示";
        textContent.text = "内容";
        buttonPositive.onClick.RemoveAllListeners();
        buttonNegative.onClick.RemoveAllListeners();
        buttonConfirm.onClick.RemoveAllListeners();
    }

    /// <summary>
    /// Sets the labels for both layouts at once; the confirm button shares the positive text.
    /// </summary>
    void InitTipButtontext(string posBtnText, string negBtnText)
    {
        buttonPositive.GetComponentInChildren<Text>().text = posBtnText;
        buttonConfirm.GetComponentInChildren<Text>().text = posBtnText;
        buttonNegative.GetComponentInChildren<Text>().text = negBtnText;

    }

    /// <summary>
    /// Every button's listeners are cleared first, so a second ShowDialog while the dialog stays
    /// active replaces the confirm callback instead of stacking it.
    /// </summary>
    void ShowDialog(string title, string content, DelPositive positive=null)
    {
        buttonPositive.onClick.RemoveAllListeners();
        buttonNegative.onClick.RemoveAllListeners();
        buttonConfirm.onClick.RemoveAllListeners();
        buttonPositive.gameObject.SetActive(false);
        buttonNegative.gameObject.SetActive(false);
        buttonConfirm.gameObject.SetActive(true);
        textTitle.text = title;
        textContent.text = content;

        buttonConfirm.onClick.AddListener(delegate
        {
            //自定义确定按钮回调
            if (positive != null)
            {
                positive();
            }
            else
            {
                //关闭弹框
                CloseTip();
            }

        });
    }



    /// <summary>
    /// A null callback makes that button simply close the dialog. A supplied callback replaces that
    /// behavior, so it must hide the dialog itself, as the revive prompts do by deactivating it.
    /// </summary>
    void ShowTip(string title, string content, DelPositive positive = null, DelNegative negative = null)
    {
        buttonPositive.onClick.RemoveAllListeners();
        buttonNegative.onClick.RemoveAllListeners();
        buttonPositive.gameObject.SetActive(true);
        buttonNegative.gameObject.SetActive(true);
        buttonConfirm.gameObject.SetActive(false);
        textTitle.text = title;
        textContent.text = content;
        buttonPositive.onClick.AddListener(delegate
        {
            //自定义确定按钮回调
            if (positive != null)
            {
                positive();
            }
            else
            {
                //关闭弹框
                CloseTip();
            }
        });

        buttonNegative.onClick.AddListener(delegate
        {
            //自定义取消按钮回调
            if (negative != null)
            {
                negative();
            }
            else
            {
                //关闭弹框
                CloseTip();
            }
        });
    }

    //关闭页面方法
    void CloseTip()
    {
        // Removing the object from GameMgr's WindowLists keeps that list in step with what is
        // open.
        gameObject.SetActive(false);
        GameMgr.Instance.WindowLists.Remove(gameObject);
    }


    /// <summary>
    /// Also cleans up on destruction, since the object may be destroyed while it is still open and
    /// listed.
    /// </summary>
    void OnDestroy()
    {
        GameMgr.Instance.WindowLists.Remove(gameObject);
        // Every subscription made in Awake is removed, so no message reaches a destroyed dialog.
        EventDispatcher.RemoveListener<string, string>(GameCore.EMessageType.InitTipButtonText, InitTipButtontext);
        EventDispatcher.RemoveListener<string, string, DelPositive, DelNegative>(GameCore.EMessageType.ShowTip, ShowTip);
        EventDispatcher.RemoveListener<string, string,DelPositive>(GameCore.EMessageType.ShowDialog, ShowDialog);
        EventDispatcher.RemoveListener(GameCore.EMessageType.CloseTip, CloseTip);
    }

}
