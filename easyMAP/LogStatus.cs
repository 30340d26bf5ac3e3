/*
 * Log state values; None is zero and so is the default value.
 */
namespace easyMAP
{
    public enum LogStatus
    {
        None = 0,
        Opened = 1,
        Closed = 2
    }
}
