/*
 * Groups a level's challenges and defines the Status shared with Challenge. A level counts as
 * completed only when every challenge has status Completed, so an empty challenge array counts as
 * completed.
 */
namespace MiniGames.Tower
{
    public enum Status
    {
        Inactive,
        Active,
        Completed
    }

    public class Level
    {
        public int index;
        public Challenge[] challenges;
        public Status status = Status.Inactive;

        public Level(int index, Challenge[] challenges)
        {
            this.index = index;
            this.challenges = challenges;
        }

        public Challenge getChallenge(int challengeIndex)
        {
            return challenges[challengeIndex];
        }

        public bool isCompleted()
        {
            foreach (Challenge challenge in challenges)
            {
                if (challenge.status != Status.Completed)
                    return false;
            }
            return true;
        }
    }
}
