/*
 * Fills the jump game's play-again panel. SetScore compares the round's score with the best stored
 * in PlayerPrefs, saves a new best and picks either the record heading or the current-score
 * heading. Restart hands off to GameMgr.
 */
using UnityEngine;

namespace MiniGamesJump
{
    /// <summary>
    /// 跳一跳的再玩一次面板：本局得分、历史最高（存 PlayerPrefs）、超越了多少小伙伴
    /// </summary>
    public class UIPlayAgain : UIPlayAgainBase
    {
        private const string BestScoreKey = "JumpBestScore";

        protected override void OnRestartBtnClick()
        {
            GameMgr.Instance.ReStartGame();
        }

        public override void SetScore(int score)
        {
            int best = PlayerPrefs.GetInt(BestScoreKey, 0);
            // The comparison is strict, so tying is not a record. Example: best 30 and score 30
            // keep the current-score heading.
            bool isNewBest = score > best;
            if (isNewBest)
            {
                best = score;
                PlayerPrefs.SetInt(BestScoreKey, best);
                PlayerPrefs.Save();
            }
            //破纪录时显示新纪录标题，否则显示本局得分标题
            _goScoreHigh.SetActive(isNewBest);
            _goScoreCurrent.SetActive(!isNewBest);
            _labelScoreCurrent.text = score.ToString();
            _labelScoreHigh.text = string.Format(BestScoreStrFormat, best);
            _labelTips.text = BeatPercentPeople;
            _labelOverHead.text = GetOverHeadPercent(score) + "%";
        }
    }
}
