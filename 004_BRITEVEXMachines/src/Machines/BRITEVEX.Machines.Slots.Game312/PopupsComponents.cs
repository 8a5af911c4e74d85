/*
 * Configures the five-in-a-row popup for this game. It keeps win lines of five or more icons and
 * records the longest line's icon count for the title and for IconCount. Icons are drawn at twice
 * the reel icon size. Icon ids may first be remapped by the game's icon model, and symbols found
 * in the model are drawn as complex symbols SizeFactor by SizeFactor.
 */
using Evtero;
using Evtero.Scene;
using ReelsEngine.BaseGame.ReelNetAPI;
using ReelsEngine.ReelsSceneObjects;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.Components.PopupsComponents.LobbyPopups;
using BRITEVEX.Machines.UI.Popups.FiveInRow;
using BRITEVEX.Shared;
using BRITEVEX.Shared.Common.Views.Overlays;
using System.Collections.Generic;
using System.Linq;
using ReelsEngine;
using Evtero.Shapes;
using Evtero.Actions;
using Evtero.Ext;
using BRITEVEX.Machines.Slots.Games.Common;

namespace BRITEVEX.Machines.Slots.Games.Game312
{
    public class GiantWolfFiveInRowPopupComponent : FiveInRowPopupComponent
    {
        private const int SizeFactor = 2;
        private const int MinIconCount = 5;

        private Size _symbolSize;
        private readonly UIFactory _uiFactory;
        /// <summary>
        /// Starts at MinIconCount and is raised by GetMatchedWinLines to the longest matched line;
        /// it is left unchanged when no line matches.
        /// </summary>
        private int _maxCount;

        protected override int IconCount
        {
            get { return _maxCount; }
        }

        public GiantWolfFiveInRowPopupComponent (UIFactory uiFactory, IOverlayFactory loadingOverlayFactory, CommandFactory commandFactory) : base (uiFactory, loadingOverlayFactory, commandFactory)
        {
            _uiFactory = uiFactory;
            _maxCount = MinIconCount;
        }

        protected override void OnInitialize()
        {
            base.OnInitialize();
            // The popup symbol is SizeFactor times the reel icon size; for example, 100×100
            // becomes 200×200.
            _symbolSize = new Size(IconSize.Height * SizeFactor, IconSize.Width * SizeFactor);
        }

        #region Abstract Members
        protected override FiveInRowPopup CreatePopup(IconsSceneObject iconSprite)
        {
            return _uiFactory.CreateAndInitialize<FiveInRowPopup>()
                .WithIcon(iconSprite, true)
                .WithCountInTitle(_maxCount);
        }

        /// <summary>
        /// Keeps paying lines of at least MinIconCount icons, highest win first. For example,
        /// matched lines of 5 and 6 icons set _maxCount to 6.
        /// </summary>
        protected override List<Line> GetMatchedWinLines(SpinResponseEx response)
        {
            var winLines = response.WinLines
                .Where(p => p.IconsIndexes.Count >= MinIconCount && p.WinAmount > 0)
                .OrderByDescending(p => p.WinAmount)
                .ToList();

            if (winLines.Count > 0)
            {
                _maxCount = winLines.Max(p => p.IconsIndexes.Count);
            }

            return winLines;
        }

        protected override IconsSceneObject GetIconSprite(int iconId)
        {
            var game = GameEnvironment.IconModel as GiantWolfIconModel;
            int resIconId;
            // The icon model may replace the id; an unmapped id is used as is.
            if (game.TryGetMappedIcon(iconId, out resIconId))
            {
                iconId = resIconId;
            }
            var symbol = game.Symbols.FirstOrDefault(s => s.Index == iconId);
            // A symbol found in the model is drawn as a complex symbol of SizeFactor by SizeFactor
            // cells, resized to _symbolSize. Otherwise the base sprite for the id is returned.
            if (symbol != null)
            {
                var icon = base.GetIconSprite(new ReelsEngine.Symbol(symbol.Index, SizeFactor, SizeFactor).ComplexIndex);
                icon.Model.Size = _symbolSize;
                return icon;
            }
            return base.GetIconSprite(iconId);
        }

        #endregion
    }
}
