/*
 * Base class for FairyGUI windows. The constructor derives the package name from the UI type and
 * registers that package, OnInit builds the full-screen ComMain component, and subclasses bind
 * their controls in OnMyInitUI. ShowAnim and HideAnim wrap showing and hiding in scale tweens;
 * hiding goes through UIMgr, and in the Star scene both animations toggle the game's background
 * mask.
 */
using DG.Tweening;
using FairyGUI;
using System;
using MiniGamesStar;
using SeldeNex;
using UnityEngine;

public abstract class UIBase : Window
{
    public abstract string PackageResPath { get; }//资源包路径
    public string PackageName { get; protected set; }

    /// <summary>
    /// 界面的类型
    /// </summary>
    public E_UIType UIType { get; protected set; }

    public UIBase(E_UIType uiType)
    {
        string name = uiType.ToString();
        // Only the part after the first underscore is kept: Star_Setting gives UI_Setting, and Tip
        // gives UI_Tip.
        string[] strs = name.Split(new char[] { '_' });
        if (strs.Length > 1)
        {
            name = strs[1];
        }
        PackageName = "UI_" + name;
        UIType = uiType;
        // PackageResPath is read from the base constructor, so an override must not depend on
        // fields the subclass sets in its own constructor.
        UIPackage.AddPackage(string.Format("{0}/{1}", PackageResPath, PackageName));
    }

    protected virtual void OnMyInitUI()
    {
    }

    protected override void OnInit()
    {
        contentPane = UIPackage.CreateObject(PackageName, "ComMain").asCom;
        contentPane.SetSize(GRoot.inst.width, GRoot.inst.height);
        contentPane.MakeFullScreen();
        contentPane.SetPivot(0.5f, 0.5f);

        OnMyInitUI();
    }

    public void HideSelf()
    {
        UIMgr.Instance.HideUI(UIType);
    }

    /// <summary>
    /// 弹出动画
    /// </summary>
    public void ShowAnim()
    {
        // Grows from zero scale with an overshoot: 1.02×1.08, then 1×0.975, then 1×1.008, then
        // settles at 1, taking 0.43 s in all.
        contentPane.SetScale(0, 0);
        if (SceneMgr.Instance.CurrentSceneType == E_SceneType.Star)
        {
            UIGame.Instance.ShowBgMask(true);
        }
        DOTween.Sequence()
            .Append(contentPane.TweenScale(new Vector2(1.02f, 1.08f), 0.13f))
            .Append(contentPane.TweenScale(new Vector2(1, 0.975F), 0.1f))
            .Append(contentPane.TweenScale(new Vector2(1, 1.008f), 0.1f))
            .Append(contentPane.TweenScale(Vector2.one, 0.1f));
    }

    /// <summary>
    /// 隐藏动画
    /// 目前执行关闭动画 && 界面特殊隐藏(界面关闭)
    /// </summary>
    /// <param name="callBack">回调</param>
    public void HideAnim(Action callBack = null)
    {
        DOTween.Sequence()
            .Append(contentPane.TweenScale(new Vector2(1f, 1.04f), 0.12f))
            .Append(contentPane.TweenScale(Vector2.zero, 0.1f))
            .AppendCallback(() =>
            {
                // The window is hidden only after it has shrunk to zero, and callBack runs last.
                HideSelf();
                if (SceneMgr.Instance.CurrentSceneType == E_SceneType.Star)
                {
                    UIGame.Instance.ShowBgMask(false);
                }
                callBack?.Invoke();
            });
    }
}
