/*
 * Comparison tests from Never to Always, with values 0 through 7.
 */
namespace Evtero.Graphics
{
    public enum CompareFunction
    {
        Never,
        Less,
        LessOrEqual,
        Greater,
        GreaterOrEqual,
        Equal,
        NotEqual,
        Always,
    }
}
