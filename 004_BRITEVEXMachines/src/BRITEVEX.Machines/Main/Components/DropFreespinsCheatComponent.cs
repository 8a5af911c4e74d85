/*
 * Debug cheat that plays out the remaining free spins off-screen. Clicking the free-spin indicator
 * while the current response has free spins and is not a bonus shows an overlay, locks the view
 * and arms the cheat. When the stop state next exits, the root scene is deactivated and spins are
 * requested from the game API in a loop until a response has no free spins, with the session's
 * balance and experience updated along the way. The scene is then reactivated and one normal spin
 * is fired, either at once or when the reels next stop. The cheat is cleared after that spin's
 * stop.
 */
using System;
using System.Threading.Tasks;
using ReelsEngine.BaseGame.StateMachine.States;
using Core.Controllers.Infra.Events;
using BRITEVEX.Machines.Controllers.Events;
using BRITEVEX.Machines.Networking.API;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Shared;
using BRITEVEX.Shared.API.Model.Game;
using BRITEVEX.Shared.Common.Model;
using BRITEVEX.Shared.Common.Views.Overlays;

namespace BRITEVEX.Machines.Slots.Components
{
    internal class DropFreespinsCheatComponent : SlotComponentBase
    {
        /// <summary>
        /// None is idle, StartCheat is armed and waiting for the stop state to exit, and LastSpin
        /// means the loop finished and the follow-up spin is awaited.
        /// </summary>
        private enum CheatState
        {
            None,
            StartCheat,
            LastSpin
        }

        private readonly IOverlayFactory _overlayFactory;
        private readonly IGameApi _gameApi;
        private readonly BetManager _betManager;
        private readonly GameSession _gameSession;

        private CheatState _state;
        private IDisposable _overlay;
        private bool _doSpinOnNext;
        /// <summary>
        /// Tracks whether the reels are idle; ActivateSlot reads it to decide whether a spin can be
        /// dispatched now.
        /// </summary>
        private bool _isSlotStopped;

        public DropFreespinsCheatComponent(IOverlayFactory overlayFactory,
                                           IGameApi gameApi,
                                           BetManager betManager,
                                           GameSession gameSession)
        {
            _overlayFactory = overlayFactory;
            _gameApi = gameApi;
            _betManager = betManager;
            _gameSession = gameSession;
        }
        
        protected override void OnInitialize()
        {
            StateMachine.Stop.ParamedExited += this.StopOnEntered;
            GameEnvironment.FreeSpinIndicator.PanelClick += this.ActivateCheat;
        }

        protected override void OnStart()
        {
            GameEnvironment.ReelEngine.SlotsStoped += ReelEngineOnSlotsStoped;
            GameEnvironment.ReelEngine.SlotsStoped += () =>
            {
                this._isSlotStopped = true;
            };
            GameEnvironment.ReelEngine.SlotsAccelerated += () =>
            {
                this._isSlotStopped = false;
            };
        }

        protected override void OnStop()
        {
            GameEnvironment.ReelEngine.SlotsStoped -= ReelEngineOnSlotsStoped;
        }

        private void ReelEngineOnSlotsStoped()
        {
            if (this._doSpinOnNext)
            {
                // Cleared before dispatching so only one follow-up spin is fired per cheat run.
                this._doSpinOnNext = false;
                DispatchBubblingEvent(new DoSpinEvent(false));
            }
        }

        private async void ActivateCheat()
        {
            // Clicks are ignored unless free spins remain, the response is not a bonus, and no
            // cheat is already in progress.
            if (StateMachine.MakeRequest.CurrentResponse.FreeSpins.Count > 0 
                && !StateMachine.MakeRequest.CurrentResponse.IsBonus  
                && this._state == CheatState.None)
            {
                this._state = CheatState.StartCheat;
                this._overlay = this._overlayFactory.Show(ViewContext);
                await ViewContext.Lock();
            }
        }

        private async void StopOnEntered(SpinResponseEx current, SpinResponseEx previous)
        {
            // The LastSpin branch runs even when the current response has no free spins, so the
            // follow-up spin always ends the cheat.
            if (current.FreeSpins.Count > 0 || this._state == CheatState.LastSpin)
            {
                if (this._state == CheatState.StartCheat)
                {
                    GameEnvironment.RootScene.Active = false;
                    try
                    {
                        await MakeRequests();
                        this._state = CheatState.LastSpin;
                    }
                    catch
                    {
                        // Any failure in the request loop removes the overlay and resets to None,
                        // yet the finally block still restores the scene and fires a spin.
                        DeactivateCheat();
                    }
                    finally
                    {
                        ActivateSlot();
                    }
                }
                else if (this._state == CheatState.LastSpin)
                {
                    DeactivateCheat();
                }
            }
        }

        private void DeactivateCheat()
        {
            // Relies on _overlay having been set by ActivateCheat when the cheat was armed.
            this._overlay.Dispose();
            this._overlay = null;
            this._state = CheatState.None;
        }

        private void ActivateSlot()
        {
            GameEnvironment.RootScene.Active = true;

            // If the reels are still moving, the spin is deferred to ReelEngineOnSlotsStoped via
            // _doSpinOnNext.
            if (this._isSlotStopped)
            {
                DispatchBubblingEvent(new DoSpinEvent(false));
            }
            else
            {
                this._doSpinOnNext = true;
            }
        }

        /// <summary>
        /// For example, three responses with free spins followed by one without send four requests,
        /// and only the last of them deducts TotalBet locally.
        /// </summary>
        private async Task MakeRequests()
        {
            bool freeSpins;
            do
            {
                SpinResponseEx spin = await this._gameApi.Spin(GameId,
                                                  this._betManager.CurrentBet.Id, this._betManager.CurrentBet.Value,
                                                  this._betManager.CurrentMultiplier.Id,
                                                  this._betManager.CurrentMultiplier.Value,
                                                  this._betManager.CurrentLines, this._betManager.TotalBet, SpinCheat.None);
                freeSpins = spin.FreeSpins.Count > 0;
                this._gameSession.UserInfo.balance = spin.UserStatus.Balance;
                this._gameSession.UserInfo.experience = spin.UserStatus.Experience;
                // Balance and experience from each server response are pushed back into the
                // session user.
                this._gameSession.SetUser(this._gameSession.UserInfo);
                
                if (!freeSpins)
                {
                    // Only a response without free spins is treated as a paid spin, so TotalBet is
                    // subtracted from the session balance once.
                    this._gameSession.Balance -= this._betManager.TotalBet;
                }
                if (spin.IsBonus)
                {
                    // Bonus rounds returned during the loop are declined through the API rather
                    // than played.
                    await this._gameApi.IgnoreBonus(GameId);
                }

                // Waits 500 ms between requests.
                await Task.Delay(500);
            } while (freeSpins);
        }
    }
}
