/*
 * Adjusts icons at positions around each reel's cached enumeration position after the base
 * enumerator has mapped the winning symbols. CorrectionItem objects say which reels and icon ids
 * to watch and how many positions deep to look. BordersCorrectionIconEnumerator runs every item
 * against a reel each time MapWinSymbols maps that reel. A match on the top side is recorded in
 * the top correction tables, while a match on the bottom side is written straight into the symbol
 * placement system.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Linq.Extras;
using ReelsEngine;

namespace BRITEVEX.Machines.Slots.Games.Common.IconEnumerators {
  /// <summary>
  /// Describes one correction rule. The lists are stored by reference, so later edits by the caller
  /// show through.
  /// </summary>
  internal class CorrectionItem {
    public readonly List<int> ReplacedIcons;
    public readonly List<int> AffectedReels;
    public readonly Func<int, int, bool> ReelCorrectionCondition;
    public readonly Func<int> CorrectionFunction;
    public readonly int LinesFromBorderCorrectionDepth;
    public readonly bool DoesTopNeedCorrection;
    public readonly bool DoesBottomNeedCorrection;

    public CorrectionItem(List<int> replacedIcons, List<int> affectedReels, Func<int, int, bool> reelCorrectionCondition, Func<int> correctionFunction, int linesFromBorderCorrectionDepth, bool doesTopNeedCorrection = true, bool doesBottomNeedCorrection = true) {
      // Depth must be at least 1, so every accepted item checks at least one position on each
      // enabled side.
      if (affectedReels.IsNullOrEmpty() || replacedIcons.IsNullOrEmpty() || correctionFunction == null || linesFromBorderCorrectionDepth < 1) {
        throw new ArgumentException("Wrong CorrectionItem parameters");
      }
      ReplacedIcons = replacedIcons;
      AffectedReels = affectedReels;
      ReelCorrectionCondition = reelCorrectionCondition;
      CorrectionFunction = correctionFunction;
      LinesFromBorderCorrectionDepth = linesFromBorderCorrectionDepth;
      DoesTopNeedCorrection = doesTopNeedCorrection;
      DoesBottomNeedCorrection = doesBottomNeedCorrection;
    }
  }

  internal class BordersCorrectionIconEnumerator : SymbolEnumerator {
    private readonly List<CorrectionItem> _correctionItems;

    public BordersCorrectionIconEnumerator(int reelCount, int lineCount, IEnumerable<Symbol> symbols, Func<int, int> correctFunction, List<CorrectionItem> correctionItems) : base(reelCount, lineCount, symbols, correctFunction) {
      _correctionItems = correctionItems;
    }

    /// <summary>
    /// Corrections run after the base mapping, so GetNext already returns the mapped win symbols
    /// when each border position is tested.
    /// </summary>
    protected override void MapWinSymbols(int symbolReels) {
      base.MapWinSymbols(symbolReels);
      CorrectFakeReelsNearViewReels(symbolReels);
    }

    private void CorrectFakeReelsNearViewReels(int reel) {
      if (_correctionItems != null) {
        foreach (var correctionItem in _correctionItems) {
          ProcessCorrectionItem(correctionItem, reel);
        }
      }
    }

    private void ProcessCorrectionItem(CorrectionItem correctionItem, int reel) {
      if (correctionItem.AffectedReels.Contains(reel)) {
        foreach (var specialIcon in correctionItem.ReplacedIcons) {
          ProcessSpecialIcon(specialIcon, reel, correctionItem);
        }
      }
    }

    private void ProcessSpecialIcon(int specialIcon, int reel, CorrectionItem correctionItem) {
      if (correctionItem.ReelCorrectionCondition(reel, specialIcon)) {
        // Depth counts outward from 0. For example, a depth of 2 checks offsets 0 and 1 on each
        // enabled side.
        for (var linesFromBorders = 0; linesFromBorders < correctionItem.LinesFromBorderCorrectionDepth; linesFromBorders++) {
          PerformIconCorrectionByDepth(reel, linesFromBorders, specialIcon, correctionItem);
        }
      }
    }

    /// <summary>
    /// CorrectionFunction is called once per enabled side at every depth, whether or not the icon
    /// there matches. Top and bottom can therefore receive different substitutes.
    /// </summary>
    private void PerformIconCorrectionByDepth(int reel, int depth, int specialIcon, CorrectionItem correctionItem) {
      if (correctionItem.DoesTopNeedCorrection) {
        PerformTopIconCorrectionByDepth(reel, depth, specialIcon, correctionItem.CorrectionFunction());
      }
      if (correctionItem.DoesBottomNeedCorrection) {
        PerformBottomIconCorrectionByDepth(reel, depth, specialIcon, correctionItem.CorrectionFunction());
      }
    }

    private void PerformTopIconCorrectionByDepth(int reel, int depth, int specialIcon, int substituteId) {
      var topEnumerationId = GetTopEnumerationId(reel, depth);
      if (GetNext(reel, topEnumerationId) == specialIcon) {
        ApplyTopIconCorrection(reel, depth, topEnumerationId, substituteId);
      }
    }

    private void PerformBottomIconCorrectionByDepth(int reel, int depth, int specialIcon, int substituteId) {
      var bottomEnumerationId = GetBottomEnumerationId(reel, depth);
      if (GetNext(reel, bottomEnumerationId) == specialIcon) {
        ApplyBottomIconCorrection(reel, bottomEnumerationId, (uint)substituteId);
      }
    }

    /// <summary>
    /// With EnumerationCache[reel] = 100 and LineCount = 3, this gives 104 at depth 0 and 105 at
    /// depth 1.
    /// </summary>
    private uint GetTopEnumerationId(int reel, int depth) {
      return (uint)(EnumerationCache[reel] + (depth + 1) + LineCount);
    }

    /// <summary>
    /// With EnumerationCache[reel] = 100, this gives 100 at depth 0 and 99 at depth 1, moving the
    /// opposite way from the top ids.
    /// </summary>
    private uint GetBottomEnumerationId(int reel, int depth) {
      return (uint)(EnumerationCache[reel] - depth);
    }

    /// <summary>
    /// Each depth has its own slot, so a later match at the same reel and depth overwrites the
    /// earlier index and substitute.
    /// </summary>
    private void ApplyTopIconCorrection(int reel, int depth, uint topEnumerationId, int substituteId) {
      MappedTopCorrectionIndex[reel][depth] = topEnumerationId;
      TopCorrectionTapes[reel][depth] = substituteId;
    }

    /// <summary>
    /// Unlike the top side, the bottom substitute is applied at once through the placement system
    /// rather than stored in a table.
    /// </summary>
    private void ApplyBottomIconCorrection(int reel, uint bottomEnumerationId, uint substituteId) {
      SymbolPlacementSystem.SetDrawableId(reel, (int)bottomEnumerationId, substituteId);
    }
  }
}
