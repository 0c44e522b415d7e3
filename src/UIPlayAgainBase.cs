/*
 * Base class for uGUI game-over panels. Init looks up the play-again and home buttons and the
 * score and tip labels by child name once, then calls the OnInit hook. Subclasses supply restart,
 * score display and percentile text through the virtual members. The base resets relive state
 * before a restart and returns to the hall on home.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIPlayAgainBase : MonoBehaviour
{
    protected GameObject _goScoreCurrent;
    protected GameObject _goScoreHigh;
    protected Text _labelScoreCurrent;
    protected Text _labelScoreHigh;
    protected Text _labelTips;
    protected Text _labelOverHead;

    /// <summary>
    /// Localised format string with a {0} slot for the best score.
    /// </summary>
    protected string BestScoreStrFormat
    {
        get
        {
            return I2.Loc.LocalizationManager.GetTranslation("历史最高得分:{0}");
        }
    }

    protected string BeatPercentPeople
    {
        get
        {
            return I2.Loc.LocalizationManager.GetTranslation("超越了小伙伴");
        }
    }

    private bool _hasInit;

    public void Init()
    {
        // Makes repeated Init calls harmless. The flag is set only after OnInit returns, so a
        // lookup that throws leaves Init able to run again.
        if (_hasInit)
        {
            return;
        }

        Button btnPlayAgain = transform.Find("ButtonPlayAgain").GetComponent<Button>();
        btnPlayAgain.onClick.AddListener(OnPlayBtnClick);

        Button btnBackHome = transform.Find("ButtonHome").GetComponent<Button>();
        btnBackHome.onClick.AddListener(OnBackHomeBtnClick);

        _goScoreCurrent = transform.Find("GoScoreCurrent").gameObject;
        _goScoreHigh = transform.Find("GoHighScore").gameObject;
        _labelScoreCurrent = transform.Find("TextScore").GetComponent<Text>();
        _labelScoreHigh = transform.Find("TextHighScore").GetComponent<Text>();
        _labelOverHead = transform.Find("TextOverHead").GetComponent<Text>();
        _labelTips = transform.Find("TextTips").GetComponent<Text>();

        OnInit();
        _hasInit = true;
    }

    protected void OnPlayBtnClick()
    {
        ReliveData.isRelive = false;
        // A restart clears the relive flag and sets the relive count to 1 before the subclass
        // restart runs.
        ReliveData.reliveTime = 1;
        OnRestartBtnClick();
    }

    protected void OnBackHomeBtnClick()
    {
        ReliveData.isGameSnakeRelive = false;
        if (SceneMgr.Instance != null)
        {
            SceneMgr.Instance.LoadSceneAsync(E_SceneType.Hall);
        }
    }

    protected virtual void OnInit()
    {
    }

    protected virtual void OnRestartBtnClick()
    {
    }

    public virtual void SetScore(int score)
    {
    }

    protected virtual string GetOverHeadPercent(int score)
    {
        return "0";
    }
}
