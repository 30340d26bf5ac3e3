/*
 * Log severity levels with explicit values, from Error at 1 to Info at 3.
 */
namespace easyMAP
{
    public enum LogLevel
    {
        Error = 1,
        Warning = 2,
        Info = 3
    }
}
