/*
 * Holds the puzzle level chosen on the select screen; it defaults to 1.
 */
namespace MiniGames.PuzzleBall
{
    public static class Prefs
    {
        /// <summary>
        /// 选关界面选中的关卡
        /// </summary>
        public static int currentLevel = 1;
    }
}
