/*
 * Two-valued enum with Low and High, valued 0 and 1 by default.
 */
namespace easyMAP
{
    public enum ColorsEnum
    {
        Low,
        High
    }
}
