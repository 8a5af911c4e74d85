/*
 * Declares an empty static class in the number formatting utilities namespace.
 */
namespace BRITEVEX.Shared.FormatNumber.Contract.Utils
{
    public static class NumberExtentions
    {
    }
}
