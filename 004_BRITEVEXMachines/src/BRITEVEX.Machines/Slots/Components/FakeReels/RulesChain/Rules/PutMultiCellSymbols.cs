/*
 * Turns vertical runs of a configured multi-cell symbol into one tall symbol on each reel.
 * PatchReel walks a reel, and when a symbol's id matches a config entry it takes the next Height
 * cells starting there. If they all share that id, the first cell becomes the multi-cell head with
 * the config's height and width, and the rest are marked Removed. Otherwise the lone symbol is
 * swapped for a random id from the replacement source. Marked cells are dropped after the walk, so
 * each converted run shortens the reel by Height minus one.
 */
using ReelsConfig = BRITEVEX.Machines.Slots.Components.FakeReels.Config.ReelsConfig;
using System;
using System.Collections.Generic;

using BRITEVEX.Machines.Slots.Components.FakeReels.Config;
using BRITEVEX.Machines.Slots.Components.FakeReels.Models;
using BRITEVEX.Machines.Slots.Components.FakeReels.RulesChain.Dto;

namespace BRITEVEX.Machines.Slots.Components.FakeReels.RulesChain.Rules
{
    public class PutMultiCellSymbols : AbstractRuleReplaceUseRandom
    {
        private readonly IReadOnlyList<ReelsConfig.MultiCellsSymbol> _symbols;
        private readonly IReadOnlyList<int> _replacementSource;

        public PutMultiCellSymbols(
            IReadOnlyList<ReelsConfig.MultiCellsSymbol> symbols,
            IReadOnlyList<int> replacementSource,
            Random random) : base(random)
        {
            _symbols = symbols;
            _replacementSource = replacementSource;
        }

        public override void Process(IFakeReelSet model, IRuleData data)
        {
            PatchMultiCell(model);
        }

        /// <summary>
        /// Linear search that returns the first config entry with this id, or null when the id is
        /// not a multi-cell symbol.
        /// </summary>
        private ReelsConfig.MultiCellsSymbol GetMultiCellById(int id)
        {
            ReelsConfig.MultiCellsSymbol result = null;

            for (var i = 0; i < _symbols.Count; i++)
            {
                var el = _symbols[i];
                if (el.Id == id)
                {
                    result = el;
                    break;
                }
            }

            return result;
        }

        private void PatchMultiCell(IFakeReelSet model)
        {
            // With no configs or no replacement source, every reel is left as it is.
            if (_symbols != null && _symbols.Count > 0 && _replacementSource != null)
            {
                for (var i = 0; i < model.Count; ++i)
                {
                    PatchReel(model[i]);
                }
            }
        }

        private void PatchReel(IFakeReel reel)
        {
            for (var i = 0; i < reel.Count; i++)
            {
                var symbol = reel[i];
                var info = GetMultiCellById(symbol.Id);
                if (info != null)
                {
                    // Example: a Height 3 symbol found at i = 8 on a 10-cell reel gives end 10,
                    // clamped to 9. Only two cells are taken, so the length check fails and the
                    // symbol is replaced.
                    var end = i + info.Height - 1;
                    var start = i;
                    var maxHeight = Math.Min(end, reel.Count - 1);
                    var arr = GetRange(reel, start, maxHeight);
                    if (arr.Length == info.Height && IsEqualIds(arr))
                    {
                        ConvertToMultiCell(arr, info);
                        // Skips the run's remaining cells; the loop's i++ then resumes right after
                        // the run.
                        i = end;
                    }
                    else
                    {
                        symbol.Id = GetRandomIdFromSource(_replacementSource);
                    }
                }
            }

            // Removal waits until after the walk so indexes stay stable while scanning.
            reel.RemoveAll(symbol => symbol.HasType(SymbolTypes.Removed));
        }

        private static bool IsEqualIds(ISymbolInfo[] source)
        {
            for (var k = 1; k < source.Length; ++k)
            {
                if (source[0].Id != source[k].Id)
                {
                    return false;
                }
            }

            return true;
        }

        private static ISymbolInfo[] GetRange(IFakeReel reel, int start, int end)
        {
            var result = new ISymbolInfo[end - start + 1];
            for (int i = start, arrayIndex = 0; i <= end; i++, arrayIndex++)
            {
                result[arrayIndex] = reel[i];
            }

            return result;
        }

        private static void ConvertToMultiCell(ISymbolInfo[] target, ReelsConfig.MultiCellsSymbol source)
        {
            var multiCell = target[0];
            multiCell.AddType(SymbolTypes.MultiCell);
            multiCell.Height = source.Height;
            multiCell.Width = source.Width;

            for (var i = 1; i < target.Length; ++i)
            {
                target[i].AddType(SymbolTypes.Removed);
            }
        }
    }
}
