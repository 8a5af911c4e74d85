/*
 * Runs the scatter bonus popup flow whenever the slot state machine enters the Scatter or
 * BeginFreeSpins state. The handler collects the reel and screen position of every scatter icon
 * and shows the minigame popup. If that popup completed, it shows a win popup that offers sharing
 * and reports the win to the parent. In every case it then clears the response's scatter flag and
 * resumes the state machine, so the spin sequence continues only after the popups finish.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Evtero;
using Evtero.Ext;
using Evtero.Scene;
using ReelsEngine;
using ReelsEngine.BaseGame.ReelNetAPI;
using SYDENOR.Common.UI;
using BRITEVEX.Machines.Controllers.Events;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.Components;
using BRITEVEX.Machines.UI;
using BRITEVEX.Shared;
using BRITEVEX.Shared.Common.Model;
using BRITEVEX.Shared.Common.Views.Overlays;
using BRITEVEX.Shared.Controllers.Events;
using BRITEVEX.Shared.Gifts.Model.Sharings;
using BRITEVEX.Shared.Tournamania.Views;

namespace BRITEVEX.Machines.Slots.Games.Game19
{
    internal class DownUnderScatterMinigameComponent : SlotComponentBase
    {
        /// <summary>
        /// This is the icon value in ViewReels that marks a scatter symbol.
        /// </summary>
        private const int ScatterIconIndex = 1;

        private readonly MachinesUIFactory _uiFactory;
        private readonly GameSession _session;
        private readonly IOverlayFactory _overlayFactory;

        public DownUnderScatterMinigameComponent(MachinesUIFactory uiFactory, GameSession session, IOverlayFactory overlayFactory)
        {
            _uiFactory = uiFactory;
            _session = session;
            _overlayFactory = overlayFactory;
        }

        protected override void OnInitialize()
        {
            SetViewContext(GameViewContext);
        }

        protected override void OnStart()
        {
            // The same handler serves both states; OnStop removes exactly these subscriptions, so
            // the handler stops firing once the component stops.
            StateMachine.Scatter.ParamedEntered += StartScatterMinigame;
            StateMachine.BeginFreeSpins.ParamedEntered += StartScatterMinigame;
        }

        protected override void OnStop()
        {
            StateMachine.Scatter.ParamedEntered -= StartScatterMinigame;
            StateMachine.BeginFreeSpins.ParamedEntered -= StartScatterMinigame;
        }

        /// <summary>
        /// Resume at the end is reached only after every awaited popup has returned.
        /// </summary>
        private async void StartScatterMinigame(SpinResponseEx current, SpinResponseEx previous)
        {
            GameEnvironment.RegularSpinSoundModel.GetStartSpinSound().Stop();
            GameEnvironment.FreeSpinSoundModel.GetStartSpinSound().Stop();

            // The list is materialized so the lazy scan runs once, and the reel and position
            // projections both read the same results.
            var positions = FindScatterIconsPositions(current).ToList();
            var slotStart = FindSlotStart();
            var bet = current.Bet.BetValue;
            var pointsWin = await this.CreateAndShowPopup(_overlayFactory, () => _uiFactory.CreateAndInitialize<DownUnderScatterPopup>(ResourceManager).WithPerLineBet(bet).WithSlotScenes(Scenes).WithButtonReels(positions.Select(p => p.Item1)).WithButtonPositions(positions.Select(p => p.Item2)).WithSlotStart(slotStart), null, new SYDENOR.Common.UI.ViewContext.FadeShowingBeahaviour());
            // The background sound is switched off and detached whether or not the minigame
            // completed.
            var sound_bg = GameEnvironment.Sounds.FindById<SceneObject>("sound_bg");
            sound_bg.PostStateMachineEvent("off");
            GameEnvironment.TickableObject.RemoveChild(sound_bg);
            if ( pointsWin.IsCompleted )
            {
                // The formula shows the multiplier as win divided by bet: a win of 5000 on a bet
                // of 100 gives 50.
                var shareResult = await this.CreateAndShowPopup(_overlayFactory, () => _uiFactory.CreateAndInitialize<DownUnderScatterWinPopup>(ResourceManager).WithFormula(pointsWin.Result / bet, bet, pointsWin.Result).WithPointsWin(pointsWin.Result));
                var shareResultGot = shareResult.IsCompleted;
                // Sharing happens only when the win popup completed with Share; the win is cast to
                // long for the gift.
                if ( shareResultGot && shareResult.Result == SharingPopupResult.Share )
                {
                    var value = pointsWin.Result;
                    var gameModel = _session.Games.GetById(GameId);
                    var gameSharing = new MiniBonusGameSharing((long)value, gameModel.Name, gameModel.GameId);
                    DispatchBubblingEvent(new GiftSharingEvent(gameSharing));
                }
                // The win is dispatched down the parent's tree whether or not it was shared.
                Parent.DispatchDivingEvent(new WinAmountEvent(pointsWin.Result));
            }
            current.IsScatter = false;
            StateMachine.Resume();
        }

        private IEnumerable<Tuple<int, Vector2D>> FindScatterIconsPositions(SpinResponse current)
        {
            var viewReels = current.ViewReels;
            var positions = GameEnvironment.ReelEngine.EntitiesEngine.GetComponentIndex(ReelsEngine.Components.ComponentNames.Position);
            for ( var i = 0; i < viewReels.Count; i++ )
            {
                for ( var j = 0; j < viewReels[i].Count; j++ )
                {
                    // Here i is the reel and j the row: with ViewReels [[3,1],[1,2]] this yields
                    // reel 0 row 1, then reel 1 row 0.
                    if ( viewReels[i][j] != ScatterIconIndex )
                    {
                        continue;
                    }

                    var entity = GameEnvironment.ReelEngine.GetStopedEntity(i, j);
                    var pos = entity.Get<Vector2D>(positions);
                    yield return new Tuple<int, Vector2D>(i, pos);
                }
            }
        }

        private SceneObject FindSlotStart()
        {
            return GameEnvironment.RootScene.FindById<SceneObject>("slot_start");
        }
    }
}
