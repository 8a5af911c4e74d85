/*
 * Adapts the five-in-row popup to reels with doubled icons. Each doubled icon counts as two of its
 * single counterpart, and the popup title shows the longest qualifying count instead of a fixed
 * five. GetMatchedWinLines rebuilds the per-line draw ids on every call, and ToIconDrawIds reads
 * the ids it stored. For that reason, matched lines must be fetched for a response before its draw
 * ids are requested.
 */
using System.Collections.Generic;
using System.Linq;
using ReelsEngine.BaseGame.ReelNetAPI;
using ReelsEngine.ReelsSceneObjects;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.UI.Popups.FiveInRow;
using BRITEVEX.Shared;
using BRITEVEX.Shared.Common.Views.Overlays;

namespace BRITEVEX.Machines.Slots.Components.PopupsComponents
{
    internal class NInRowPopupComponent : LobbyPopups.FiveInRowPopupComponent
    {
        /// <summary>
        /// A line needs at least this many draw ids to qualify. The same value is the count shown
        /// when no line qualifies.
        /// </summary>
        private const int MinIconCount = 7;
        private readonly UIFactory _uiFactory;

        protected Dictionary<int, List<int>> _winLinesDrawIds;
        protected int _firstDoubledId;
        protected int _doubleIdOffset;
        protected int _wildIconId;
        protected int _doubleWildIconId;

        protected int _maxCount = MinIconCount;

        public NInRowPopupComponent(UIFactory uiFactory, IOverlayFactory loadingOverlayFactory,
            CommandFactory commandFactory)
            : base(uiFactory, loadingOverlayFactory, commandFactory)
        {
            _uiFactory = uiFactory;
        }

        protected override int IconCount => _maxCount;

        protected override void OnInitialize()
        {
            base.OnInitialize();
            // Enumerable.Min and Max throw on an empty sequence, so Params must list at least one
            // double icon and one wild icon. The highest wild id is taken as the double wild.
            _firstDoubledId = Params.DoubleIcons.Min();
            _doubleIdOffset = Params.DubleIdOffset;
            _wildIconId = Params.WildIcons.Min();
            _doubleWildIconId = Params.WildIcons.Max();
        }

        protected override FiveInRowPopup CreatePopup(IconsSceneObject iconSprite)
        {
            return _uiFactory.CreateAndInitialize<FiveInRowPopup>()
                .WithIcon(iconSprite, true)
                .WithCountInTitle(_maxCount);
        }

        protected virtual void FillDrawIdsDict(SpinResponse current)
        {
            _winLinesDrawIds = new Dictionary<int, List<int>>();

            foreach (var winLine in current.WinLines.Where(p => p.WinAmount > 0))
            {
                List<int> drawIds = new List<int>();

                var idx = winLine.IconsIndexes;

                // Icon indexes are laid out row by row. With 5 columns, index 7 reads
                // ViewReels[2][1], which is column 7 % 5 and row 7 / 5.
                foreach (var iconIndex in idx.Select(index =>
                    current.ViewReels[index % Params.SlotColumns][index / Params.SlotColumns]))
                {
                    if (iconIndex < _firstDoubledId)
                    {
                        drawIds.Add(iconIndex);
                    }
                    else
                    {
                        // The double wild maps to the plain wild, and any other doubled id maps
                        // back by the offset. With an offset of 10, icon 13 becomes draw id 3,
                        // added twice.
                        var id = iconIndex == _doubleWildIconId ? _wildIconId : iconIndex - _doubleIdOffset;

                        drawIds.Add(id);
                        drawIds.Add(id);
                    }
                }

                // A five-icon line with two doubled icons yields 7 draw ids and qualifies. A line
                // with one doubled icon yields 6 and is dropped.
                if (drawIds.Count >= MinIconCount)
                {
                    _winLinesDrawIds[winLine.LineIndex] = drawIds;
                }
            }

            // _maxCount is reset on every response, so a response with no qualifying line falls
            // back to 7 rather than keeping the previous count.
            _maxCount = _winLinesDrawIds.Keys.Count > 0 ? _winLinesDrawIds.Values.Max(p => p.Count) : MinIconCount;
        }

        protected override List<Line> GetMatchedWinLines(SpinResponseEx response)
        {
            FillDrawIdsDict(response);

            // Only qualifying lines are returned, longest draw-id list first, with ties ordered by
            // larger win amount.
            return response.WinLines
                .Where(p => _winLinesDrawIds.ContainsKey(p.LineIndex))
                .OrderByDescending(p => _winLinesDrawIds[p.LineIndex].Count)
                .ThenByDescending(p => p.WinAmount)
                .ToList();
        }

        protected override IList<int> ToIconDrawIds(SpinResponseEx response, Line winLine)
        {
            // Lines that did not qualify get an empty list; the dictionary must already have been
            // filled by GetMatchedWinLines.
            return !_winLinesDrawIds.ContainsKey(winLine.LineIndex)
                ? new List<int>()
                : _winLinesDrawIds[winLine.LineIndex];
        }
    }
}
