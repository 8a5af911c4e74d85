/*
 * Symbol descriptor with an id, a height and width, and a SymbolTypes flag set, plus a Copy.
 */
using System;

namespace BRITEVEX.Machines.Slots.Components.FakeReels.Models
{
    public interface ISymbolInfo
    {
        int Id { get; set; }

        int Height { get; set; }

        int Width { get; set; }

        SymbolTypes Type { get; set; }

        ISymbolInfo Copy();
    }

    /// <summary>
    /// Types combine by OR, e.g. Wild | Stacked = 8 + 64 = 72; Default is 0 and the first flag is
    /// bit 1.
    /// </summary>
    [Flags]
    public enum SymbolTypes
    {
        Default = 0,
        MultiCell = 1 << 1,
        Oversized = 1 << 2,
        Wild = 1 << 3,
        Scatter = 1 << 4,
        Bonus = 1 << 5,
        Stacked = 1 << 6,
        FastCash = 1 << 7,
        Double = 1 << 8,
        Mystery = 1 << 9,
        Custom = 1 << 10,
        Removed = 1 << 11,
    }
}
