/*
 * Tracks the player's progress through tower levels, each built on demand with five challenges
 * whose targets grow with the level index. GameManager events drive it: game start marks the
 * current level and challenge active, score events raise the achieved value of matching challenge
 * types, and game over counts a played game, resets per-session counters and reloads the current
 * level and challenge. updateChallenge does all completion checks, advancing the challenge index
 * and, when the level completes, the level index, then raising the static events. Instance is set
 * in Awake and cleared in OnDestroy.
 */
using I2.Loc;
using UnityEngine;

namespace MiniGames.Tower
{
    public class LevelManager : MonoBehaviour
    {
        public int currentLevelIndex = 0;
        public int totalLevels = 100;
        /// <summary>
        /// Position in the current level's challenge list, advanced per completed challenge and
        /// reset to 0 on level-up.
        /// </summary>
        public int currentChallengeIndex = 0;

        private Level currentLevel = null;
        private Challenge currentChallenge = null;

        public delegate void Event();
        /// <summary>
        /// Both events are raised only from updateChallenge, after the status and index changes are
        /// made.
        /// </summary>
        public static event Event onLevelUpEvent;

        public static event Event onChallengeUpEvent;

        public static LevelManager Instance { get; private set; }

        /// <summary>
        /// Handlers are removed again in OnDisable, so a disabled component stops receiving the
        /// static GameManager events.
        /// </summary>
        void OnEnable()
        {
            GameManager.onGameReadyEvent += onGameReadyEvent;
            GameManager.onGameStartedEvent += onGameStartedEvent;
            GameManager.onGameOverEvent += onGameOverEvent;
            GameManager.onScoreEvent += onScoreEvent;
            GameManager.onPerfectScoreEvent += onPerfectScoreEvent;
        }

        void OnDisable()
        {
            GameManager.onGameReadyEvent -= onGameReadyEvent;
            GameManager.onGameStartedEvent -= onGameStartedEvent;
            GameManager.onGameOverEvent -= onGameOverEvent;
            GameManager.onScoreEvent -= onScoreEvent;
            GameManager.onPerfectScoreEvent -= onPerfectScoreEvent;
        }

        public void onGameReadyEvent()
        {
            initialize();
        }

        public void onGameStartedEvent()
        {
            // Completion in updateChallenge requires Active status, so progress only counts after
            // this runs; both references must already be set by initialize.
            currentLevel.status = Status.Active;
            currentChallenge.status = Status.Active;
        }

        public void onGameOverEvent()
        {
            currentChallenge.increaseGamesPlayed();
            // Completion is judged here before the session-based types below lose this game's
            // counters.
            updateChallenge();

            if (currentChallenge.getType() == ChallengeType.SessionPerfectScore ||
                    currentChallenge.getType() == ChallengeType.ScoreThreeTimes ||
                    currentChallenge.getType() == ChallengeType.SessionScore)
            {
                currentChallenge.resetAchievedValue();
            }

            // The level is replaced only if updateChallenge just completed it; the challenge is
            // then re-read at the possibly advanced index.
            updateCurrentLevel();
            updateCurrentChallenge();
        }

        public void onScoreEvent()
        {
            if (currentChallenge.getType() == ChallengeType.TotalScore ||
                    currentChallenge.getType() == ChallengeType.ScoreThreeTimes ||
                    currentChallenge.getType() == ChallengeType.SessionScore)
            {
                currentChallenge.increaseAchievedValue();
            }

            updateChallenge();
        }

        public void onPerfectScoreEvent()
        {
            if (currentChallenge.getType() == ChallengeType.TotalPerfectScore ||
                    currentChallenge.getType() == ChallengeType.SessionPerfectScore)
            {
                currentChallenge.increaseAchievedValue();
            }
            updateChallenge();
        }

        void Awake()
        {
            Instance = this;
        }

        void Start()
        {
            initialize();
        }

        private void initialize()
        {
            updateCurrentLevel();
            updateCurrentChallenge();
        }

        public void updateCurrentLevel()
        {
            // Null on first use, Completed after a level-up; any other status keeps the existing
            // object and its progress.
            if (currentLevel == null || currentLevel.status == Status.Completed)
            {
                currentLevel = createLevel(currentLevelIndex);
            }
        }

        public void updateCurrentChallenge()
        {
            currentChallenge = currentLevel.getChallenge(currentChallengeIndex);
        }

        public Level getCurrentLevel()
        {
            // Lets callers that run before Start get a built level.
            if (currentLevel == null)
            {
                initialize();
            }
            return currentLevel;
        }

        public Challenge getCurrentChallenge()
        {
            if (currentLevel == null)
            {
                initialize();
            }
            return currentChallenge;
        }

        private Level createLevel(int levelIndex)
        {
            // Targets scale linearly: for levelIndex 2 they are 30, 15, 12 (with a further
            // argument of 3), 15 and 9.
            Challenge[] challenges = new Challenge[5];
            int index = 0;
            // In each later line ++index runs before the argument is read, so every Challenge gets
            // its own slot number 0 to 4.
            challenges[index] = new Challenge(index, MiniGames.Tower.ChallengeType.TotalScore, (levelIndex + 1) * 10, LocalizationManager.GetTranslation("Tower/累计建造"));
            challenges[++index] = new Challenge(index, MiniGames.Tower.ChallengeType.TotalPerfectScore, (levelIndex + 1) * 5, LocalizationManager.GetTranslation("Tower/完成完美建造"));
            challenges[++index] = new Challenge(index, MiniGames.Tower.ChallengeType.ScoreThreeTimes, (levelIndex + 1) * 4, 3, LocalizationManager.GetTranslation("Tower/每局完成建造"));
            challenges[++index] = new Challenge(index, MiniGames.Tower.ChallengeType.SessionScore, (levelIndex + 1) * 5, LocalizationManager.GetTranslation("Tower/1局中建造"));
            challenges[++index] = new Challenge(index, MiniGames.Tower.ChallengeType.SessionPerfectScore, (levelIndex + 1) * 3, LocalizationManager.GetTranslation("Tower/1局中完美建造"));
            return new Level(levelIndex, challenges);
        }

        private void updateChallenge()
        {
            // A completed challenge stays in currentChallenge until updateCurrentChallenge runs,
            // which happens on game over.
            if (currentChallenge.status == Status.Active && currentChallenge.isCompleted())
            {
                currentChallenge.status = Status.Completed;
                currentChallengeIndex++;

                if (onChallengeUpEvent != null)
                    onChallengeUpEvent();
            }

            // Checked on every call, not only when a challenge has just completed.
            if (currentLevel.status == Status.Active && currentLevel.isCompleted())
            {
                currentLevel.status = Status.Completed;
                currentLevelIndex++;
                // Reset before updateCurrentLevel builds the next level from the incremented
                // index.
                currentChallengeIndex = 0;
                updateCurrentLevel();
                if (onLevelUpEvent != null)
                    onLevelUpEvent();
            }
        }

        void OnDestroy()
        {
            // Clears the static reference so it never points at a destroyed object.
            Instance = null;
        }
    }
}
