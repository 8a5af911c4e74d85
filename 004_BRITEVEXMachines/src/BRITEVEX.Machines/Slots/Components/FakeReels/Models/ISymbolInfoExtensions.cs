/*
 * Treats SymbolTypes as bit flags. AddType and RemoveType use bitwise OR and AND-NOT on the
 * symbol's Type, and HasType requires every bit of the given type to be set.
 */
namespace BRITEVEX.Machines.Slots.Components.FakeReels.Models
{
    public static class ISymbolInfoExtensions
    {
        public static bool HasType(this ISymbolInfo symbol, SymbolTypes type)
        {
            return (symbol.Type & type) == type;
        }

        public static void AddType(this ISymbolInfo symbol, SymbolTypes type)
        {
            symbol.Type = symbol.Type | type;
        }

        public static void RemoveType(this ISymbolInfo symbol, SymbolTypes type)
        {
            symbol.Type = symbol.Type & ~type;
        }

        public static bool IsTypeDefault(this ISymbolInfo symbol)
        {
            return symbol.Type == SymbolTypes.Default;
        }

        public static void ResetToTypeDefault(this ISymbolInfo symbol)
        {
            symbol.Type = SymbolTypes.Default;
        }

        /// <summary>
        /// Returns true when at least one of Bonus, Wild or Scatter is fully set on the symbol.
        /// Other flags are not checked.
        /// </summary>
        public static bool HasAnyExtraTypes(this ISymbolInfo symbol)
        {
            return symbol.HasType(SymbolTypes.Bonus) ||
                   symbol.HasType(SymbolTypes.Wild) ||
                   symbol.HasType(SymbolTypes.Scatter);
        }
    }
}
