/*
 * Keeps one window instance per UI type in a dictionary. PreLoadUI clears everything and creates
 * the shared tip window, PreLoadUI_Star adds the six Star windows, and ShowUI and HideUI look
 * windows up by type, logging an error for any type that was never preloaded. DisposeUI_Star
 * removes the Star windows and unloads their packages, which SceneMgr calls when loading Star
 * without the fader.
 */
using DG.Tweening;
using FairyGUI;
using System.Collections.Generic;
using MiniGamesStar;
using UnityEngine;

public class UIMgr : MonoBehaviour
{
    public static UIMgr Instance { get; private set; }
    Dictionary<E_UIType, UIBase> _dicUI;
    public UIMgr()
    {
        int capacity = 7;
        _dicUI = new Dictionary<E_UIType, UIBase>(capacity);
    }

    void Awake()
    {
        Instance = this;
    }

    public void PreLoadUI()
    {
        DisposeAllUI();

        //加载公共Ui
        _dicUI.Add(E_UIType.Tip, new UITip(E_UIType.Tip));
    }

    public void PreLoadUI_Star()
    {
        // Dictionary.Add throws if the key is already present, so the Star set must be disposed
        // before it is loaded again.
        _dicUI.Add(E_UIType.Star_Main, new UIMain(E_UIType.Star_Main));
        _dicUI.Add(E_UIType.Star_Game, new UIGame(E_UIType.Star_Game));
        _dicUI.Add(E_UIType.Star_Setting, new UISetting(E_UIType.Star_Setting));
        _dicUI.Add(E_UIType.Star_Reward, new UIReward(E_UIType.Star_Reward));
        _dicUI.Add(E_UIType.Star_Fail, new UIFail(E_UIType.Star_Fail));
        _dicUI.Add(E_UIType.Star_JiaYou, new UIJiaYou(E_UIType.Star_JiaYou));
    }

    public void DisposeUI_Star()
    {
        DisposeUI(E_UIType.Star_Main);
        DisposeUI(E_UIType.Star_Game);
        DisposeUI(E_UIType.Star_Setting);
        DisposeUI(E_UIType.Star_Reward);
        DisposeUI(E_UIType.Star_Fail);
        DisposeUI(E_UIType.Star_JiaYou);
    }

    private void DisposeUI(E_UIType type)
    {
        if (_dicUI.ContainsKey(type))
        {
            if (_dicUI[type] != null)
            {
                _dicUI[type].Dispose();
                // The package is removed after its window, since each UIBase registered its own
                // package in its constructor.
                UIPackage.RemovePackage(_dicUI[type].PackageName);
            }
            _dicUI.Remove(type);
        }
    }

    public void DisposeAllUI()
    {
        // Unlike DisposeUI, this disposes the windows but leaves their packages registered.
        if (_dicUI.Count <= 0) { return; }
        DebugUtil.Info("销毁所有UI");
        foreach (KeyValuePair<E_UIType, UIBase> kv in _dicUI)
        {
            kv.Value.Dispose();
        }
        _dicUI.Clear();
    }

    public void ShowUI(E_UIType uiType)
    {
        UIBase _uiBase;
        if (_dicUI.TryGetValue(uiType, out _uiBase))
        {
            _uiBase.Show();
        }
        else
        {
            DebugUtil.Error("UI没有预加载，uitype = " + uiType);
        }
    }

    public void HideUI(E_UIType uiType)
    {
        UIBase _uiBase;
        if (_dicUI.TryGetValue(uiType, out _uiBase))
        {

            _uiBase.Hide();
        }
        else
        {
            DebugUtil.Error("UI没有预加载，uitype = " + uiType);
        }
    }
}
