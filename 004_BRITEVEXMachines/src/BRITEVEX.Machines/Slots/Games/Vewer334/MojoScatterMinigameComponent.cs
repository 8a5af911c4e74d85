/*
 * Runs the scatter bonus after a spin. It asks the scatter requestor for the minigame result,
 * animates every scatter on the visible reels with its own win amount, shows an end popup with the
 * total, and then hands control back to the slot state machine. ScatterEntering drives the
 * sequence. ShowIconsAnimation pairs the positions from GetAffectedScatterIcons with PossibleWins
 * by order and records each animated scene object in _scatterIcons, so ResetIcons can return them
 * to their default state afterwards. ShowFinalPopup reports the summed win through events.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Evtero;
using Evtero.Ext;
using Evtero.Scene;
using NewMinigameEngine.Helpers;
using SYDENOR.Common.UI;
using BRITEVEX.Machines.Controllers.Events;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.Components;
using BRITEVEX.Machines.Slots.Games.Common;
using BRITEVEX.Machines.UI;
using BRITEVEX.Shared;
using BRITEVEX.Shared.Common.Model;
using BRITEVEX.Shared.Common.Views.Overlays;
using BRITEVEX.Shared.Gifts.Model.Sharings;
using BRITEVEX.Shared.Tournamania.Views;

namespace BRITEVEX.Machines.Slots.Games.Game334
{
    public class MojoScatterMinigameComponent : InternalScatterMinigameComponent
    {
        /// <summary>
        /// Total time in milliseconds over which the icon animations are started one after another,
        /// split evenly among the scatters.
        /// </summary>
        private const int ScatterSoundDuration = 3300;
        private const string _scatterTxt = "txt_scatterScore";
        private const string _scatterAnimState = "anim";
        private const string _scatterDefaultState = "default";
        private const string _scatterPaysSound = "icon_scatter";
        private int _scatterIcon;
        private List<SceneObject> _scatterIcons;
        private readonly MojoAnticipatorReelSoundModelComponent _reelSoundModelComponent;
        
        public MojoScatterMinigameComponent(ScatterMinigameRequestorComponent scatterMinigameRequestor,
            MachinesUIFactory uiFactory, IOverlayFactory overlayFactory,
            GameSession gameSession, MojoAnticipatorReelSoundModelComponent reelSoundModelComponent)
            : base(scatterMinigameRequestor, uiFactory, overlayFactory, gameSession)
        {
            _scatterIcons = new List<SceneObject>();
            _reelSoundModelComponent = reelSoundModelComponent;
        }

        /// <summary>
        /// Nothing to prepare, so an already finished task is returned.
        /// </summary>
        protected override Task Init()
        {
            return TaskUtils.CompletedTask;
        }
        /// <summary>
        /// The state machine does not await this async void method, so the method clears the
        /// scatter flag and calls Resume itself. Both happen even when the request returns null,
        /// which skips the animation and the popup.
        /// </summary>
        protected override async void ScatterEntering(SpinResponseEx current, SpinResponseEx previous)
        {
            var response = await _scatterMinigameRequestor.DoRequest(0);
            if (response != null)
            {
                await ShowIconsAnimation(current, response);
                await ShowFinalPopup(response);
                ResetIcons();
            }
            StateMachine.Scatter.CurrentResponse.IsScatter = false;
            StateMachine.Resume();
        }

        protected async Task ShowIconsAnimation(SpinResponseEx current, SpinMiniGameWinResponse scatterResponse)
        {
            var affectedIcons = GetAffectedScatterIcons(current).ToArray();
            var pays = _reelSoundModelComponent.GetScatterSoundByName(GameEnvironment.Sounds, _scatterPaysSound);
            pays.Play();
            // Integer division: 3 scatters get 1100 ms each, and 7 scatters get 471 ms each.
            var durationPerIcon = ScatterSoundDuration / affectedIcons.Length;
            var wins = new List<Task>();
            for (int i = 0; i < affectedIcons.Length; i++)
            {
                var reelIndex = affectedIcons[i].Item1;
                var iconIndex = affectedIcons[i].Item2;
                // The icon model is asked for the first scatter icon in its animated form for this
                // reel. Its first component is the scene object that is searched for score texts
                // and driven through its state machine.
                var scatterIcon = GameEnvironment.IconModel.Icon(reelIndex, Params.ScatterIcons[0], true);
                var soObj = (SceneObject)scatterIcon.Components.All[0];
                _scatterIcons.Add(soObj);
                var stopedEntity = GameEnvironment.ReelEngine.GetStopedEntity(reelIndex, iconIndex);
                GameEnvironment.ReelEngine.StartAnimation(stopedEntity, "repeated");
                foreach (var scatterTxt in soObj.FindAllById<SceneObject>(_scatterTxt))
                {
                    // The i-th win goes to the i-th scatter in column-then-row order, so
                    // PossibleWins must hold at least as many amounts as there are scatters.
                    scatterTxt.ChangeText(scatterResponse.PossibleWins[i]);
                }
                var win = soObj.PostStateMachineEventAsync(_scatterAnimState);
                wins.Add(win);
                // Each animation is started without waiting for it to finish; this wait only
                // staggers the starts, and WhenAll below waits for all of them.
                await GameTimer.Wait(TimeSpan.FromMilliseconds(durationPerIcon));
            }
            await Task.WhenAll(wins);
        }

        private void ResetIcons()
        {
            // Stops the repeated reel animations started for each scatter, then returns every
            // recorded icon to its default state.
            GameEnvironment.ReelEngine.StopAllAnimations();
            foreach (var icon in _scatterIcons)
            {
                icon.PostStateMachineEvent(_scatterDefaultState);
            }
        }

        /// <summary>
        /// Scans each visible column top to bottom, so scatters at column 2 row 1 and column 0 row
        /// 2 come out as (0,2) then (2,1).
        /// </summary>
        private IEnumerable<Tuple<int, int>> GetAffectedScatterIcons(SpinResponseEx current)
        {
            var result = new List<Tuple<int, int>>();
            for (int x = 0; x < Params.SlotColumns; x++)
            {
                for (int y = 0; y < current.ViewReels[x].Count; y++)
                {
                    if (Params.ScatterIcons.Contains(current.ViewReels[x][y]))
                    {
                        result.Add(new Tuple<int, int>(x, y));
                    }
                }
            }
            return result.Distinct();
        }
      
        private async Task ShowFinalPopup(SpinMiniGameWinResponse responce)
        {
            SetViewContext(GameViewContext);
            // The total is the sum of all amounts; wins of 100, 250 and 50 give 400.
            double pointsWin = responce.PossibleWins.Sum();
            OperationResult<SharingPopupResult> operationResult = await this.CreateAndShowPopup<SharingPopupResult>(_overlayFactory,
                        () => _uiFactory.CreateAndInitialize<MojoEndScatterBonusPopup>(ResourceManager)
                        .WithPointsWin(pointsWin));

            // Sharing follows only when the popup completed with the Share choice; the win is
            // truncated to a whole number for the gift event.
            if (operationResult.IsCompleted && operationResult.Result.Equals(SharingPopupResult.Share))
            {
                var game = _gameSession.Games.GetById(GameId);
                DispatchBubblingEvent(new GiftSharingEvent(new MiniBonusGameSharing((long)pointsWin, game.Name, game.GameId)));
            }
                       
            // Both events are sent down through the parent after the popup whether or not the
            // player shared, carrying the same summed win.
            Parent.DispatchDivingEvent(new WinAmountEvent(pointsWin));
            Parent.DispatchDivingEvent(new ScatterMinigameEndedEvent(pointsWin, StateMachine.MakeRequest.CurrentResponse.WinType));
        }
    }
}
