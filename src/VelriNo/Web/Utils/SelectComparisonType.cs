/*
 * Comparison kinds for a selection: equal, at least, or at most.
 */
namespace VelriNo.Web.Utils
{
    public enum SelectComparisonType
    {
        Equal = 0,
        GreaterOrEqual = 1,
        LessOrEqual = 2,
    }
}
