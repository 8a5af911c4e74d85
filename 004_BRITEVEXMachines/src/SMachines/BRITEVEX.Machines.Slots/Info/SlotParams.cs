/*
 * Holds a slot machine's grid size and icon configuration in read-only fields set once by the
 * constructor. A null optional list becomes a new list: bonus and scatter default to one id (0 and
 * 1), and the others default to empty. The derived properties read the first entry of these lists.
 */
using System.Collections.Generic;
using System.Linq;

using ReelsEngine;

namespace BRITEVEX.Machines.Slots.Info
{
  public class SlotParams
  {
    public readonly int SlotRows;
    public readonly int SlotColumns;
    public readonly List<int> WildIcons;
    public readonly List<int> BonusIcons;
    public readonly List<int> ScatterIcons;
    public readonly List<LongIcon> LongIcons;
    public readonly List<Symbol> Symbols;
    public readonly List<int> DoubleIcons;
    public readonly int DubleIdOffset;
    public readonly int WildSize;
    public readonly bool IsWide;

    /// <summary>
    /// Rows and columns are -1, wild is id 2 and scatter id 1, while bonus falls back to the
    /// default id 0.
    /// </summary>
    public static readonly SlotParams MultiEngine = new SlotParams(-1, -1, new[] { 2 }, new[] { 1 });

    public SlotParams(int rows, int columns, IEnumerable<int> wildIcons = null, IEnumerable<int> scatterIcons = null, IEnumerable<LongIcon> longIcons = null, IEnumerable<Symbol> symbols = null, bool isWide = false, IEnumerable<int> bonusIcons = null, IEnumerable<int> doubleIcons = null, int dubleIdOffset = 0, int wildSize = 1)
    {
      SlotRows = rows;
      SlotColumns = columns;

      // ToList copies the caller's sequence, so later changes to it don't reach this list.
      WildIcons = wildIcons != null ? wildIcons.ToList() : new List<int>();
      BonusIcons = bonusIcons != null ? bonusIcons.ToList() : new List<int> { 0 };
      ScatterIcons = scatterIcons != null ? scatterIcons.ToList() : new List<int> { 1 };
      LongIcons = longIcons != null ? longIcons.ToList() : new List<LongIcon>();
      Symbols = symbols != null ? symbols.ToList() : new List<Symbol>();
      IsWide = isWide;
      DoubleIcons = doubleIcons != null ? doubleIcons.ToList() : new List<int>();
      DubleIdOffset = dubleIdOffset;
      WildSize = wildSize;
    }

    public int ScatterId
    {
      // Gives -1 only when an empty sequence was passed, since null yields the default {1}.
      get { return ScatterIcons.Count > 0 ? ScatterIcons[0] : -1; }
    }

    public int MinIconsForRowPopup
    {
      get { return SlotColumns; }
    }

    public int SuperSymbolId
    {
      // Gives -1 when no symbols were supplied.
      get { return Symbols.Count > 0 ? Symbols[0].Index : -1; }
    }
  }
}
