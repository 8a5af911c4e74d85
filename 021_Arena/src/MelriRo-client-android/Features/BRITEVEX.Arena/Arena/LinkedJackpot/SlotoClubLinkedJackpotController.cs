/*
 * Keeps the linked jackpot flags on SlotoClub game icons in step with the current games. Two
 * triggers drive it: jackpot ticker updates, subscribed on start and released on stop, and
 * ArenaGamesUpdatedEvent, which replaces the game array. Each pass first clears the linked state
 * on every SlotoClub icon and then marks jackpot icons again. The marking depends on the
 * navigation type: in OneRoom an icon chains to its right-hand neighbour, and otherwise page and
 * row ends break the chain. The chain flag is set only in the default room.
 */
using System;
using System.Linq;
using Core.Controllers.Infra.Events;
using Core.Utils;
using EventBus;
using EventBus.Extensions;
using Evtero;
using Evtero.Ext;
using SYDENOR.Common.Controllers.Infra;
using BRITEVEX.Arena.Arena.Arena.Facelift;
using BRITEVEX.Arena.Arena.Events;
using BRITEVEX.Arena.Arena.LinkedJackpot.Helpers;
using BRITEVEX.Arena.Arena.Meta.UiElements;
using BRITEVEX.Contracts.Arena;
using BRITEVEX.Games.API.Model;
using BRITEVEX.Jackpot.API.Model;

namespace BRITEVEX.Arena.Arena.LinkedJackpot
{
    public class SlotoClubLinkedJackpotController: ControllerBase
    {
        private readonly ILinkedJackpotHelper _linkedJackpotHelper;
        private readonly ArenaNavigationType _arenaNavigationType;
        private readonly EventBus.IEventBusSubscriber _eventBusSubscriber;
        private readonly bool _isDefaultRoom;
        private GameIconViewModel[] _games;
        /// <summary>
        /// Starts empty, so a first tick that finds no SlotoClub jackpot games compares equal and
        /// does nothing.
        /// </summary>
        private GameIconViewModel[] _slotoClubLinkedJackpotGames = Array<GameIconViewModel>.Empty;
        private IDisposable _jackpotTickerSubscription;

        public struct Parameters
        {
            public readonly GameIconViewModel[] Games;
            public readonly ILinkedJackpotHelper LinkedJackpotHelper;
            public readonly ArenaNavigationType ArenaNavigationType;
            public readonly ArenaRoom ArenaRoom;

            public Parameters(GameIconViewModel[] games, ILinkedJackpotHelper linkedJackpotHelper, ArenaRoom arenaRoom, ArenaNavigationType arenaNavigationType)
            {
                Games = games;
                LinkedJackpotHelper = linkedJackpotHelper;
                ArenaNavigationType = arenaNavigationType;
                ArenaRoom = arenaRoom;
            }
        }

        public SlotoClubLinkedJackpotController(Parameters parameters, IEventBusSubscriber eventBusSubscriber)
        {
            _games = parameters.Games;
            _eventBusSubscriber = eventBusSubscriber;
            _isDefaultRoom = parameters.ArenaRoom == ArenaRoom.Default;
            _linkedJackpotHelper = parameters.LinkedJackpotHelper;
            _arenaNavigationType = parameters.ArenaNavigationType;
        }

        protected override void OnInitialize()
        { }

        protected override void OnStart()
        {
            _jackpotTickerSubscription = _eventBusSubscriber.SubscribeSimple("SM.Jackpots", "JackpotTickerDataUpdated", OnJackpotTickerDataUpdated);
        }

        private void OnJackpotTickerDataUpdated()
        {
            // Recomputed from the current _games on each tick, because jackpot state on the models
            // may have changed since the last pass.
            var slotoClubLinkedJackpotGames = _games.Where(g => g.GameModel.IsSlotoClub && g.GameModel.IsJackpot).ToArray();

            // The same icons in the same order as last time means nothing to redo, which skips a
            // reset and refresh of every icon on every tick.
            if (_slotoClubLinkedJackpotGames.SequenceEqual(slotoClubLinkedJackpotGames))
            {
                return;
            }

            _slotoClubLinkedJackpotGames = slotoClubLinkedJackpotGames;

            // The reset runs before the count check, so dropping to fewer than two games still
            // clears the flags left over from the previous set.
            ResetSlotoClubLinkedJackpot();
            // A link needs at least two jackpot games; with one, every SlotoClub icon stays reset.
            if (_slotoClubLinkedJackpotGames.Length < 2)
            {
                return;
            }
            if (_arenaNavigationType == ArenaNavigationType.OneRoom)
            {
                UpdateOneRoomSlotoClubLinkedJackpot();
            }
            else
            {
                UpdateSlotoClubLinkedJackpot();
            }
        }

        /// <summary>
        /// Works page by page, using each icon's index within its page. For example, with 4 slots
        /// per row and 5 games on page 1: index 3 ends a row and index 4 is last, so only indexes 0
        /// to 2 get IsLinkedChain.
        /// </summary>
        private void UpdateSlotoClubLinkedJackpot()
        {
            var roomsWithLinkedJackpot = _linkedJackpotHelper.GetPagesWithLinkedJackpot(_slotoClubLinkedJackpotGames);
            foreach (var gamesOnOnePage in roomsWithLinkedJackpot)
            {
                var pageNumber = gamesOnOnePage.Key;
                var games = gamesOnOnePage.Value;
                for (var i = 0; i < games.Count; i++)
                {
                    var icon = games[i];
                    var isLinkedJackpot = IsLinkedJackpot(icon);
                    // When this check fails, IsLinkedChain keeps whatever ResetLinkedJackpot left
                    // on it.
                    if (!_linkedJackpotHelper.IsLastJackpotInRow(i, pageNumber) && !_linkedJackpotHelper.IsLastJackpot(i, games.Count) && _isDefaultRoom)
                    {
                        icon.IsLinkedChain = isLinkedJackpot;
                    }

                    icon.IsLinkedJackpot = isLinkedJackpot;
                    icon.GameModel.Refresh();
                }
            }
        }

        /// <summary>
        /// An icon chains when it is in the default room and its right-hand neighbour exists and is
        /// itself a linked jackpot. A refresh is issued only when IsLinkedJackpot changes; a change
        /// to the chain flag alone does not trigger one.
        /// </summary>
        private void UpdateOneRoomSlotoClubLinkedJackpot()
        {
            foreach (var icon in _slotoClubLinkedJackpotGames)
            {
                var isLinkedJackpot = IsLinkedJackpot(icon);
                var prevLinkedJackpotValue = icon.IsLinkedJackpot;
                var needToRefresh = prevLinkedJackpotValue != isLinkedJackpot;
                icon.IsLinkedJackpot = isLinkedJackpot;
                var nextRoomIconNextToRight = _linkedJackpotHelper.GetIconNextToRightLinkedJackPotIcon(icon.GameModel.GameId);
                icon.IsLinkedChain = _isDefaultRoom && nextRoomIconNextToRight != null && IsLinkedJackpot(nextRoomIconNextToRight);

                if (needToRefresh)
                {
                    icon.GameModel.Refresh();
                }
            }
        }

        private static bool IsLinkedJackpot(GameIconViewModel gameIcon)
        {
            // Compact jackpots are excluded, so they never link even when IsJackpot is set.
            return gameIcon.GameModel.IsJackpot && !(gameIcon.GameModel.JackpotKind == JackpotKind.Compact);
        }

        private void ResetSlotoClubLinkedJackpot()
        {
            // Resets every SlotoClub icon, not only the jackpot ones, and refreshes each of them.
            var games = _games.Where(g => g.GameModel.IsSlotoClub).ToArray();
            foreach (var icon in games)
            {
                icon.ResetLinkedJackpot();
                icon.GameModel.Refresh();
            }
        }
        
        protected override bool HandleEvent(IEvent e)
        {
            // Replaces the games and refreshes the cached array, so the next tick compares against
            // the new set. This path always resets and updates, with no two-game check, and then
            // returns true to mark the event handled.
            if (e is ArenaGamesUpdatedEvent arenaGamesUpdatedEvent)
            {
                _games = arenaGamesUpdatedEvent.Game;
                _slotoClubLinkedJackpotGames = _games.Where(g => g.GameModel.IsSlotoClub && g.GameModel.IsJackpot).ToArray();
                ResetSlotoClubLinkedJackpot();

                if (_arenaNavigationType == ArenaNavigationType.OneRoom)
                {
                    UpdateOneRoomSlotoClubLinkedJackpot();
                } 
                else 
                {
                    UpdateSlotoClubLinkedJackpot();
                }
                return true;
            }
            // Any other event type goes to the base controller.
            return base.HandleEvent(e);
        }

        protected override void OnStop()
        {   
            // After a stop, ticker updates no longer reach this controller.
            _jackpotTickerSubscription.DisposeIfNotNull();
        }

        protected override void OnDispose()
        {
        }
    }
}
