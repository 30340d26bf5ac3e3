/*
 * License tiers; None is zero, so an unset License reads as None.
 */
namespace easyMAP.Model
{
    public enum License
    {
        None = 0,
        Demo = 1,
        Full = 2
    }
}
