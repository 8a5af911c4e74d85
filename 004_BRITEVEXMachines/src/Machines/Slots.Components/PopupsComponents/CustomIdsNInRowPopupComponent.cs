/*
 * An N-in-row popup that precomputes the icon draw ids for each winning line. Each doubled icon is
 * expanded into two plain ids, and only lines with at least MinIconCount ids are kept.
 * CollectAdditionalInfo fills WinLinesDrawIds and MaxCount, which GetMatchedWinLines,
 * ToIconDrawIds, GetIconsCount and the sorting comparer all read, so it has to run first for each
 * response. Matched lines are sorted by expanded length, longest first, and then by win amount,
 * highest first. OnInitialize derives the doubled-id threshold, the offset and the wild ids from
 * Params.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BRITEVEX.AutofacExtensions.Factories;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.Components.Infra.ReelsEngine;
using BRITEVEX.Machines.Slots.Components.PopupsComponents.LobbyPopups;
using SM.Segmentation.API;
using BRITEVEX.Machines.Slots.Games;
using Newtonsoft.Json;
using SYDENOR.Common.View;
using BRITEVEX.EventBusExtensions.Commands;
using BRITEVEX.InGameNotifications.API.Contracts.Repository;

namespace BRITEVEX.Machines.Slots.Components.PopupsComponents
{
    /// <summary>
    /// Popup настроенный на показ различных id-шников
    /// </summary>
    internal class CustomIdsNInRowPopupComponent : LobbyPopups.NInRowPopupComponent
    {
        #region Fields

        /// <summary>
        /// Maps a line index to the expanded draw ids for that line; if two lines share an index,
        /// the later one overwrites the earlier.
        /// </summary>
        protected Dictionary<int, int[]> WinLinesDrawIds;

        /// <summary>
        /// Holds the longest expanded id list among the kept lines, or MinIconCount when no line
        /// qualifies.
        /// </summary>
        protected int MaxCount;

        /// <summary>
        /// A line is kept only if its expanded id list reaches this length.
        /// </summary>
        protected int MinIconCount = 7;

        protected int FirstDoubledId;

        protected int DoubleIdOffset;

        protected int WildIconId;

        protected int DoubleWildIconId;

        private CompositeComparer<global::ReelsEngine.BaseGame.ReelNetAPI.Line> _comparer;

        #endregion

        #region Ctors

        public CustomIdsNInRowPopupComponent(UIFactory uiFactory, IOverlayFactory loadingOverlayFactory, CommandFactory commandFactory, IFeatureProvider featureProvider, IInGameNotificationsRepositoryProducer inGameNotificationsRepository, GenericCommandProxy commandProxy) : base(uiFactory, loadingOverlayFactory, commandFactory, featureProvider, inGameNotificationsRepository, commandProxy)
        {
            // Comparing b to a gives descending order. A line with 8 ids sorts before one with 7.
            // On a tie, the line with the higher WinAmount comes first. Both comparers look up
            // WinLinesDrawIds at compare time, so they only work on lines already in the
            // dictionary.
            var modeComparer = Comparer<global::ReelsEngine.BaseGame.ReelNetAPI.Line>.Create((a, b) =>
                WinLinesDrawIds[b.LineIndex].Length.CompareTo(WinLinesDrawIds[a.LineIndex].Length));
            var winAmountComparer = Comparer<global::ReelsEngine.BaseGame.ReelNetAPI.Line>.Create((a, b) =>
                b.WinAmount.CompareTo(a.WinAmount));
            _comparer = new CompositeComparer<global::ReelsEngine.BaseGame.ReelNetAPI.Line>(modeComparer, winAmountComparer);
        }

        #endregion

        #region Base members

        protected override void OnInitialize()
        {
            base.OnInitialize();
            // Any draw id at or above this value is treated as a doubled icon in ProcessLine.
            FirstDoubledId = Params.DoubleIcons.Min();
            DoubleIdOffset = Params.DubleIdOffset;
            // The smallest wild id serves as the single wild and the largest as the doubled wild.
            WildIconId = Params.WildIcons.Min();
            DoubleWildIconId = Params.WildIcons.Max();
        }

        protected override void CollectAdditionalInfo(SpinResponseEx response)
        {
            // A new dictionary is built for each response, so lines from earlier spins cannot
            // match.
            WinLinesDrawIds = new Dictionary<int, int[]>();
            foreach (var p in response.WinLines)
            {
                // Lines that pay nothing are not processed at all.
                if (p.WinAmount > 0)
                {
                    ProcessLine(p, response, WinLinesDrawIds);
                }
            }
            MaxCount = WinLinesDrawIds.Keys.Count > 0 ? WinLinesDrawIds.Values.Select(p => p.Length).Max() : MinIconCount;
        }

        protected virtual void ProcessLine(
            global::ReelsEngine.BaseGame.ReelNetAPI.Line line, 
            SpinResponseEx current, 
            Dictionary<int, int[]> drawIds)
        {
            List<int> l = new List<int>();
            foreach (int p in line.IconsIndexes)
            {
                var drawId = ToIconDrawId(current.ViewReels, p);
                // Suppose FirstDoubledId is 20 and the offset is 10. Id 5 is added once, id 23
                // becomes 13 and is added twice, and the doubled wild becomes the single wild,
                // also added twice.
                if (drawId < FirstDoubledId)
                {
                    l.Add(drawId);
                }
                else
                {
                    var newId = drawId == DoubleWildIconId ? WildIconId : drawId - DoubleIdOffset;
                    l.Add(newId);
                    l.Add(newId);
                }
            }
            // A line of 5 positions with two doubled icons expands to 7 ids and is kept; with one
            // doubled icon it expands to 6 and is dropped.
            if (l.Count >= MinIconCount)
            {
                drawIds[line.LineIndex] = l.ToArray();
            }
        }

        protected override int GetIconsCount(global::ReelsEngine.BaseGame.ReelNetAPI.Line winLine)
        {
            // Every line reports the same count, so all popups size to the longest qualifying
            // line.
            return MaxCount;
        }

        protected override global::ReelsEngine.BaseGame.ReelNetAPI.Line[] GetMatchedWinLines(SpinResponseEx response)
        {
            // Only lines kept by ProcessLine are returned, in the order set by the composite
            // comparer.
            var winLines = response.WinLines.Where(p => WinLinesDrawIds.ContainsKey(p.LineIndex)).ToArray();
            Array.Sort(winLines, _comparer);
            return winLines;
        }

        protected override int[] ToIconDrawIds(SpinResponseEx response, global::ReelsEngine.BaseGame.ReelNetAPI.Line winLine)
        {
            // A line that did not qualify returns an empty array rather than failing.
            if (!WinLinesDrawIds.ContainsKey(winLine.LineIndex))
            {
                return Core.Utils.Array<int>.Empty;
            }
            return WinLinesDrawIds[winLine.LineIndex];
        }

        #endregion
    }

}
