/*
 * Static event-logging methods with three overloads that take a content type, an optional item ID
 * and an optional numeric value.
 */
namespace block_Puzzle
{
    public class CFirebase
    {
        public static void LogEvent(string contentType, string itemID, double value)
        {
        }
        public static void LogEvent(string contentType, string itemID)
        {
        }
        public static void LogEvent(string contentType)
        {
        }
    }
}
