/*
 * Compile-time constants shared across the game: the iTween dimension mode, a switch for
 * encrypting preferences, a daily gift notification value and a maximum for automatic sign-in.
 */
namespace block_Puzzle
{
    public class CommonConst
    {
        public const iTween.DimensionMode ITWEEN_MODE = iTween.DimensionMode.mode2D;
        public const bool ENCRYPTION_PREFS = true;

        public const int NOTIFICATION_DAILY_GIFT = 0;

        public const int MAX_AUTO_SIGNIN = 2;

    }
}
