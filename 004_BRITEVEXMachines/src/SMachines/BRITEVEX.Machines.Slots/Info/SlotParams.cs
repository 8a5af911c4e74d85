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

    // A machine of several reel fields (MultiEngineReelConfigComponent): each field's rows, columns, wilds and scatters
    // come from its config's ReelsConfigs; the machine's own carry no size (-1), with the engine's default wild 2 and scatter 1.
    public static readonly SlotParams MultiEngine = new SlotParams(-1, -1, new[] { 2 }, new[] { 1 });

    public SlotParams(int rows, int columns, IEnumerable<int> wildIcons = null, IEnumerable<int> scatterIcons = null, IEnumerable<LongIcon> longIcons = null, IEnumerable<Symbol> symbols = null, bool isWide = false, IEnumerable<int> bonusIcons = null, IEnumerable<int> doubleIcons = null, int dubleIdOffset = 0, int wildSize = 1)
    {
      SlotRows = rows;
      SlotColumns = columns;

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

    // The machine's scatter: the first of its scatter icons (-1 when it has none).
    public int ScatterId
    {
      get { return ScatterIcons.Count > 0 ? ScatterIcons[0] : -1; }
    }

    // The fewest icons of a win line that show the N-in-row popup: a full line across the reels, as
    // FiveInRowPopupComponent counts.
    public int MinIconsForRowPopup
    {
      get { return SlotColumns; }
    }

    // The machine's super symbol: the index of the first of its symbols (-1 when it has none).
    public int SuperSymbolId
    {
      get { return Symbols.Count > 0 ? Symbols[0].Index : -1; }
    }
  }
}
