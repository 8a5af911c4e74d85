/*
 * Holds the game-specific pieces that feed the spin animations. These are a free-spin indicator
 * that can stay visible when spins are retriggered, a component that owns the extra-spins
 * animator, and helpers that colour win-line outlines and mark double icons. A custom icon draw
 * order, a start popup that leaves out gifted spins, and a five-in-a-row popup that counts double
 * icons twice complete the set. The animator component finds its scene objects during OnInitialize
 * and creates the animator during OnStart, so it must be initialised and started before
 * BuildAnimation is called.
 */
using Evtero;
using Evtero.Actions;
using Evtero.Scene;
using ReelsEngine.BaseGame.ReelNetAPI;
using ReelsEngine.BaseGame.Utils;
using BRITEVEX.Machines.Slots.Components;
using BRITEVEX.Machines.Slots.Components.PopupsComponents;
using System;
using System.Collections.Generic;
using System.Linq;
using ReelsEngine.Lines;
using ReelsEngine.ReelsSceneObjects;
using IconsSceneObject = ReelsEngine.ReelsSceneObjects.IconsSceneObject;
using SYDENOR.Common.UI;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.Components.Actions.NoWinLines;
using BRITEVEX.Machines.Slots.Components.Actions.NoWinLines.Animations;
using BRITEVEX.Machines.UI;
using BRITEVEX.Machines.UI.Popups;
using BRITEVEX.Shared.Common.Views.Overlays;
using BRITEVEX.Shared;
using Components = ReelsEngine.Components;
using Evtero.Graphics;
using ReelsEngine;
using BRITEVEX.Machines.Slots.Components.Actions.NoWinLines.Services;
using BRITEVEX.Machines.Slots.Components.Infra.ReelsEngine;

namespace BRITEVEX.Machines.Slots.Games.Game324
{
    internal class BillionDollarRunFreeSpinIndicatorComponent : FreeSpinsIndicatorComponent
    {
        /// <summary>
        /// Keeps the indicator on screen when free spins were already running in the previous
        /// response and the current response is a bonus that begins a new free-spin run. In that
        /// case the bonus animation hides it later through HideIndicatorManually.
        /// </summary>
        protected override void HideIndicator()
        {
            var prevResponse = StateMachine.MakeRequest.PreviousResponse;
            var response = StateMachine.MakeRequest.CurrentResponse;
            if (prevResponse != null &&
                prevResponse.TotalFreeSpins > 0 &&
                response.FreeSpins.IsBegin &&
                response.IsBonus)
            {
                return;
            }
            base.HideIndicator();
        }

        /// <summary>
        /// Calls the base hide directly and skips the retrigger check above, so the caller decides
        /// when the indicator disappears.
        /// </summary>
        public void HideIndicatorManually()
        {
            base.HideIndicator();
        }
    }

    internal class BillionDollarRunAnimatorComponent : SlotComponentBase
    {
        private SceneObject _additionalFreeSpins;
        private SceneObject _placeholder;

        private BillionDollarRunAddFreeSpinAnimator _animator;

        /// <summary>
        /// Looks up the badge object and its flight target by name in the root scene. Both are
        /// passed to the animator in OnStart.
        /// </summary>
        protected override void OnInitialize()
        {
            base.OnInitialize();
            _additionalFreeSpins = GameEnvironment.RootScene.BFSearch<SceneObject>((FastString)"fs_amount");
            _placeholder = GameEnvironment.RootScene.BFSearch<SceneObject>((FastString)"fly_placeholder");
        }

        protected override void OnStart()
        {
            base.OnStart();
            if (_animator == null)
            {
                // Created once and reused if OnStart runs again. The offset is DubleIdOffset minus
                // one, which the animator subtracts from an icon id to get its spin count.
                _animator =
                    new BillionDollarRunAddFreeSpinAnimator(
                        GameEnvironment.ReelEngine,
                        _additionalFreeSpins,
                        _placeholder,
                    Params.DubleIdOffset - 1);
            }
        }

        /// <summary>
        /// Depends on OnStart having created the animator, because _animator is null before then.
        /// </summary>
        internal AbstractIntervalAction BuildAnimation(
            IEnumerable<Line> winLines,
            List<List<int>> viewReels,
            Action<int> updateIndicatorAction,
            int initialFreeSpinCount)
        {
            return _animator.BuildAnimation(winLines, viewReels, updateIndicatorAction, initialFreeSpinCount);
        }
    }

    internal class BillionDollarRunLineUtils
    {
        /// <summary>
        /// Any win line that contains this drawable id turns a wild on that line into a double
        /// icon.
        /// </summary>
        public const int InitDoubleId = 3;

        /// <summary>
        /// Drawable ids that award extra free spins when they appear on a win line.
        /// </summary>
        public static readonly int[] MoreFreeSpinsIcons = { 11, 12, 13 };

        /// <summary>
        /// Builds one outline per distinct winning position, coloured by its drawable id. Here
        /// doubleIcons is checked against positions, not ids, matching the position list that
        /// GetDoubleIcons returns.
        /// </summary>
        public static IEnumerable<ColoringLine> GetColoringLines(
            ReelEngine engine,
            ILineModel lineModel,
            List<List<int>> viewReels,
            IEnumerable<Line> winLines,
            List<int> doubleIcons,
            List<int> wildIcons)
        {
            var lines = new List<ColoringLine>();

            var ordinalIndices = winLines.SelectMany(p => p.IconsIndexes).Distinct().ToList();
            foreach (var index in ordinalIndices)
            {
                var reelLength = engine.ReelConfig.ReelCount;
                var drawableId = viewReels[index % reelLength][index / reelLength];
                var color = drawableId.GetBoundColor(lineModel);
                // A wild that is not at a double position takes the colour of the first wild id.
                // The earlier Contains check guarantees that wildIcons has an entry to read.
                if (wildIcons.Contains(drawableId) && !doubleIcons.Contains(index))
                {
                    color = wildIcons[0].GetBoundColor(lineModel);
                }
                var line = new ColoringLine(color, lineModel.GetSymbolBoundLine(index).Line);
                // A double position gets an extra vertical middle line, added ahead of its
                // outline. It uses the outline's width and colour.
                if (doubleIcons.Contains(index))
                {
                    lines.Add(CreateMiddleLine(
                        lineModel.GetSymbolBoundLineData(index),
                        line.Line.Width,
                        color));
                }
                lines.Add(line);
            }

            return lines;
        }

        /// <summary>
        /// Returns the distinct winning positions that count as double icons, in the order they
        /// first appear across the win lines.
        /// </summary>
        internal static IEnumerable<int> GetDoubleIcons(
            int reelCount,
            List<List<int>> viewReels,
            IEnumerable<Line> winLines,
            List<int> doubleIcons,
            List<int> wildIcons)
        {
            var result = new List<int>();

            // Materialised once, because IsDoubleIcon enumerates the lines again for every
            // position.
            var winLinesArray = winLines.ToArray();
            var ordinalIndices = winLinesArray.SelectMany(p => p.IconsIndexes).Distinct().ToList();
            foreach (var index in ordinalIndices)
            {
                var drawableId = viewReels[index % reelCount][index / reelCount];
                if (IsDoubleIcon(index, drawableId, reelCount, viewReels, winLinesArray, doubleIcons, wildIcons))
                {
                    result.Add(index);
                }
            }

            return result;
        }

        /// <summary>
        /// Here doubleIcons holds drawable ids. A double id counts at once, and any id that is
        /// neither double nor wild never counts.
        /// </summary>
        private static bool IsDoubleIcon(
            int ordinalId,
            int drawableId,
            int reelCount,
            List<List<int>> viewReels,
            IEnumerable<Line> winLines,
            List<int> doubleIcons,
            List<int> wildIcons)
        {
            if (doubleIcons.Contains(drawableId))
            {
                return true;
            }

            if (!wildIcons.Contains(drawableId))
            {
                return false;
            }

            // A wild counts as double when any win line passing through it contains InitDoubleId
            // or a double id anywhere on that line.
            var lines = winLines.Where(p => p.IconsIndexes.Contains(ordinalId));
            return lines.Any(line => line.IconsIndexes.Select(index => viewReels[index % reelCount][index / reelCount])
                    .Any(id => id == InitDoubleId || doubleIcons.Contains(id)));
        }

        /// <summary>
        /// Builds a vertical line through the centre of a polyline's bounding box. Each vertex
        /// takes the colour of the source's first point, and the line as a whole gets the supplied
        /// colour.
        /// </summary>
        internal static ColoringLine CreateMiddleLine(
            Evtero.Graphics.PolylineData source,
            float lineWidth,
            Evtero.Color color)
        {
            var data = new PolylineDataItem[source.Count];
            for (var i = 0; i < source.Count; i++)
            {
                data[i] = source[i];
            }

            // For points spanning x 100 to 300 and y 50 to 150, the result runs from (200, 50) to
            // (200, 150).
            var x0 = data.Min(p => p.Point.X);
            var y0 = data.Min(p => p.Point.Y);
            var x1 = data.Max(p => p.Point.X);
            var y1 = data.Max(p => p.Point.Y);
            var x = (x0 + x1)*0.5f;

            var polyline =
                new PolylineData(
                    new[]
                    {
                        new PolylineDataItem(new Vector2D(x, y0), data[0].Color),
                        new PolylineDataItem(new Vector2D(x, y1), data[0].Color)
                    });
            return new ColoringLine(
                color,
                new Polyline(polyline, lineWidth, false));
        }
    }

    internal class BillionDollarRunIconRenderObjectComponent: IconRenderObjectComponent
    {
        private readonly Evtero.Game _game;

        public BillionDollarRunIconRenderObjectComponent(Evtero.Game game):base(game)
        {
            _game = game;
        }

        /// <summary>
        /// Icons are ordered by combining DrawIconsTogetherComparer with a comparer that uses the Y
        /// position.
        /// </summary>
        protected override IconsSceneObject CreateIconSceneObject()
        {
            return new IconsSceneObject(_game, null)
            {
                IconDrawOrderComparer = new CompositeComparer<IconsInfo>(new DrawIconsTogetherComparer(),
                    new BillionDollarRunIconComparer())
            };
        }
    }

    internal class BillionDollarRunIconComparer : IComparer<IconsInfo>
    {
        /// <summary>
        /// Orders icons by ascending Y position only and ignores X.
        /// </summary>
        public int Compare(IconsInfo x, IconsInfo y)
        {
            return x.Position.Y.CompareTo(y.Position.Y);
        }
    }

    internal class BillionDollarRunStartFreeSpinPopupComponent : DefaultStartFreespinPopupComponent
    {
        private readonly MachinesUIFactory _uiFactory;

        public BillionDollarRunStartFreeSpinPopupComponent(IOverlayFactory loadingOverlayFactory,
            MachinesUIFactory uiFactory) :
            base(loadingOverlayFactory, uiFactory)
        {
            _uiFactory = uiFactory;
        }

        /// <summary>
        /// Gifted spins are left out of the popup's count. With 12 free spins of which 2 are
        /// gifted, the popup shows 10.
        /// </summary>
        protected override Popup<Evtero.Unit> CreatePopup(SpinResponseEx current, SpinResponseEx previous)
        {
            return _uiFactory.CreateAndInitialize<StartFreeSpinPopup>(ResourceManager)
                .WithFreespinCount(current.GiftFreeSpins > 0
                    ? current.FreeSpins.Count - current.GiftFreeSpins
                    : current.FreeSpins.Count);
        }
    }

    internal class BillionDollarRunFiveInRowPopupComponent : NInRowPopupComponent
    {
        private const int MinIconCount = 5;

        public BillionDollarRunFiveInRowPopupComponent(
            UIFactory uiFactory,
            IOverlayFactory loadingOverlayFactory,
            CommandFactory commandFactory) : base(uiFactory, loadingOverlayFactory, commandFactory)
        {
        }

        /// <summary>
        /// Records, for each paying win line, the list of drawable ids that will be displayed. A
        /// double icon becomes two entries of its id minus _doubleIdOffset. A wild becomes two
        /// _doubleWildIconId entries when an earlier entry on the line is 3. Any other id stays as
        /// a single entry.
        /// </summary>
        protected override void FillDrawIdsDict(ReelsEngine.BaseGame.ReelNetAPI.SpinResponse current)
        {
            _winLinesDrawIds = new Dictionary<int, List<int>>();
            foreach (var line in current.WinLines.Where(p => p.WinAmount > 0))
            {
                var drawableIds = new List<int>();
                var ordinalIndeces = line.IconsIndexes;
                foreach (var index in ordinalIndeces.Select(p => current.ViewReels[p % Params.SlotColumns][p / Params.SlotColumns]))
                {
                    if (Params.DoubleIcons.Contains(index))
                    {
                        var newIndex = index - _doubleIdOffset;
                        drawableIds.Add(newIndex);
                        drawableIds.Add(newIndex);
                    }
                    else
                    {
                        // Only entries already added from earlier positions on the line are
                        // checked. This includes ids converted from double icons, so a wild placed
                        // before the 3 stays single.
                        if (Params.WildIcons.Contains(index) && drawableIds.Any(p => p == 3))
                        {
                            var newIndex = _doubleWildIconId;
                            drawableIds.Add(newIndex);
                            drawableIds.Add(newIndex);
                        }
                        else
                        {
                            drawableIds.Add(index);
                        }
                    }
                }
                // A line qualifies once its expanded list has at least five entries. For example,
                // four icons with one double among them give five entries.
                if (drawableIds.Count >= MinIconCount)
                {
                    _winLinesDrawIds[line.LineIndex] = drawableIds;
                }
            }
            // _maxCount is the longest qualifying list, or 5 when no line qualifies.
            _maxCount = _winLinesDrawIds.Keys.Count > 0
                ? _winLinesDrawIds.Values.Max(p => p.Count) : MinIconCount;
        }
    }
}
