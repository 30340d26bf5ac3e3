/*
 * Internal class with no members beyond an empty public constructor.
 */
namespace easyMAP.Model
{
    class LogModel
    {
        public LogModel()
        {

        }
    }
}
