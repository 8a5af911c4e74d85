/*
 * Wraps a game icon so lobby code can react to clicks, long taps and tooltip requests. It can also
 * be produced from the Games API icon type by implicit conversion. Each event is backed by a
 * delegate field that starts as a no-op, so Click, DoLongTap and ShowTooltip invoke it without a
 * null check. The conversion caches one wrapper per source icon and refreshes its model and flags
 * each time it runs.
 */
using System;

namespace BRITEVEX.Shared.Common.Model
{
    public class GameIconViewModel
    {
        public bool IsDummy, IsClassicDummy, IsFreeSpinsMode, IgnoreProgress, IsMainFeatured;

        /// <summary>
        /// The no-op lambda stays first in the invocation list, so removing every subscriber still
        /// leaves a callable delegate.
        /// </summary>
        private Action<GameIconViewModel> _onClicked = icon => { };
        private Action<GameModel> _onLongTap = gameModel => { };
        private Action<string> _onTooltipRequested = text => { };

        public event Action<GameIconViewModel> Clicked
        {
            add { _onClicked = (Action<GameIconViewModel>)Delegate.Combine(_onClicked, value); }
            remove { _onClicked = (Action<GameIconViewModel>)Delegate.Remove(_onClicked, value); }
        }

        public event Action<GameModel> LongTap
        {
            add { _onLongTap = (Action<GameModel>)Delegate.Combine(_onLongTap, value); }
            remove { _onLongTap = (Action<GameModel>)Delegate.Remove(_onLongTap, value); }
        }

        public event Action<string> TooltipRequested
        {
            add { _onTooltipRequested = (Action<string>)Delegate.Combine(_onTooltipRequested, value); }
            remove { _onTooltipRequested = (Action<string>)Delegate.Remove(_onTooltipRequested, value); }
        }

        public GameModel GameModel;

        public void Click()
        {
            _onClicked(this);
        }

        public void DoLongTap()
        {
            _onLongTap(GameModel);
        }

        public void ShowTooltip(string text)
        {
            _onTooltipRequested(text);
        }

        /// <summary>
        /// Set only by the conversion below, so wrappers created with new leave it null.
        /// </summary>
        public BRITEVEX.Games.API.Model.GameIconViewModel GamesIcon { get; private set; }

        /// <summary>
        /// Keys are held weakly, so a cached wrapper lives only as long as its source icon is still
        /// referenced.
        /// </summary>
        private static readonly System.Runtime.CompilerServices.ConditionalWeakTable<BRITEVEX.Games.API.Model.GameIconViewModel, GameIconViewModel> _fromGamesIcon =
            new System.Runtime.CompilerServices.ConditionalWeakTable<BRITEVEX.Games.API.Model.GameIconViewModel, GameIconViewModel>();

        public static implicit operator GameIconViewModel(BRITEVEX.Games.API.Model.GameIconViewModel icon)
        {
            if (icon == null)
                return null;
            // The factory runs only for an icon not yet in the table, so the forwarding handlers
            // are attached once per source icon instead of piling up on each conversion.
            var old = _fromGamesIcon.GetValue(icon, i =>
            {
                var created = new GameIconViewModel { GamesIcon = i };
                created.Clicked += _ => i.Click();
                created.LongTap += _ => i.DoLongTap();
                return created;
            });
            // These fields are overwritten on every conversion, so the cached wrapper reflects the
            // source's latest state; IsClassicDummy is left as it was.
            old.GameModel = GameModel.From(icon.GameModel);
            old.IsDummy = icon.IsDummy;
            old.IsFreeSpinsMode = icon.IsFreeSpinsMode;
            old.IgnoreProgress = icon.IgnoreProgress;
            old.IsMainFeatured = icon.IsMainFeatured;
            return old;
        }

        public override string ToString()
        {
            return GameModel != null ? GameModel.ToString() : base.ToString();
        }
    }
}
