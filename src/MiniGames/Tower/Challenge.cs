/*
 * Tracks one tower challenge. achievedValue counts builds, either for the current game or as a
 * running total, and for ScoreThreeTimes gamesPlayed counts the games that reached target.
 * isCompleted chooses which counter to check from the type.
 */
namespace MiniGames.Tower
{
    public enum ChallengeType
    {
        TotalScore,             //累计建造
        TotalPerfectScore,      //累计完美建造
        ScoreThreeTimes,        //在 games 局中每局建造 target
        SessionScore,           //1局中建造
        SessionPerfectScore     //1局中完美建造
    }

    public class Challenge
    {
        public int id;
        public ChallengeType type;
        public int target;
        public int games;
        public string description;
        public Status status = Status.Inactive;
        public int achievedValue;
        public int gamesPlayed;

        /// <summary>
        /// This form sets games to 1, so a ScoreThreeTimes challenge that needs more than one game
        /// must use the five-argument constructor.
        /// </summary>
        public Challenge(int id, ChallengeType type, int target, string description) : this(id, type, target, 1, description)
        {
        }

        public Challenge(int id, ChallengeType type, int target, int games, string description)
        {
            this.id = id;
            this.type = type;
            this.target = target;
            this.games = games;
            this.description = description;
        }

        public ChallengeType getType()
        {
            return type;
        }

        public void increaseAchievedValue()
        {
            achievedValue++;
        }

        /// <summary>
        /// Called at game over, before the per-game value is reset: only a game that reached the target counts.
        /// </summary>
        public void increaseGamesPlayed()
        {
            if (achievedValue >= target)
                gamesPlayed++;
        }

        public void resetAchievedValue()
        {
            achievedValue = 0;
        }

        /// <summary>
        /// Example: ScoreThreeTimes with target 10 and games 3 completes after three games of at
        /// least 10 each, whatever achievedValue holds now. Every other type completes once
        /// achievedValue reaches target.
        /// </summary>
        public bool isCompleted()
        {
            if (type == ChallengeType.ScoreThreeTimes)
                return gamesPlayed >= games;
            return achievedValue >= target;
        }
    }
}
