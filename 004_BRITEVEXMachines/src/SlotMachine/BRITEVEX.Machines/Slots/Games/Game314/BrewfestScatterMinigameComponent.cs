/*
 * Runs the Brewfest scatter bonus rounds: when the state machine enters its scatter state with a
 * spin response, the minigame id on that response picks one of three flows, and any other id
 * resumes the machine at once. Id 1 plays a reel animation and then waits for the reel minigame's
 * result, id 2 shows a start popup and then the beer boot popup, whose prize pool is added to the
 * balance, and id 3 shows a happy hour popup, whose free spin count is written back. The beer boot
 * flow is also started by the progress panel's ProgressReached event. Each flow that ends normally
 * either restarts the state machine with the edited response or resumes it.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using SYDENOR.Common.UI;
using BRITEVEX.Machines.Slots.Components;
using BRITEVEX.Machines.Slots.Components.PopupsComponents;
using BRITEVEX.Machines.Slots.Components.ProgressPanel;
using BRITEVEX.Machines.Slots.Games.Game314.BrewfestPopups;
using BRITEVEX.Machines.Slots.Games.Game314.BrewfestScatterMinigames;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.UI;
using BRITEVEX.Shared;
using SYDENOR.Common.UI.ViewContext;
using BRITEVEX.Shared.Common.Views.Overlays;

namespace BRITEVEX.Machines.Slots.Games.Game314
{
    internal class BrewfestScatterMinigameComponent : SlotComponentBase
    {
        /// <summary>
        /// Built in OnInitialize, so the scatter handlers that use it rely on initialization
        /// running before OnStart.
        /// </summary>
        private BrewfestReelScatterMinigame _reelMinigame;

        private readonly ScatterMinigameRequestorComponent _scatterMinigameRequestor;
        private readonly IOverlayFactory _loadingOverlayFactory;
        private readonly MachinesUIFactory _uiFactory;
        private readonly ProgressPaneldBalanceComponent _balanceComponent;
        private readonly ProgressPanelComponent _panel;

        public BrewfestScatterMinigameComponent(ScatterMinigameRequestorComponent scatterMinigameRequestor, 
                                                IOverlayFactory loadingOverlayFactory, 
                                                MachinesUIFactory uiFactory, 
                                                ProgressPaneldBalanceComponent balanceComponent,
                                                ProgressPanelComponent panel)
        {
            _scatterMinigameRequestor = scatterMinigameRequestor;
            _loadingOverlayFactory = loadingOverlayFactory;
            _uiFactory = uiFactory;
            _balanceComponent = balanceComponent;
            _panel = panel;
        }

        protected override void OnInitialize()
        {
            // First throws when ScatterIcons is empty, so at least one scatter icon must be
            // configured.
            _reelMinigame = new BrewfestReelScatterMinigame(GameEnvironment.RootScene, _scatterMinigameRequestor, Params.ScatterIcons.First());
            SetViewContext(GameViewContext);
        }

        protected override void OnStart()
        {
            StateMachine.Scatter.ParamedEntered += ScatterParamedEntered;
            StateMachine.Scatter.Exited += ScatterExited;

            // This starts the beer boot flow directly, outside the scatter state.
            _panel.ProgressReached += StartBeerBootMinigame;
        }

        protected override void OnStop()
        {
            StateMachine.Scatter.ParamedEntered -= ScatterParamedEntered;
            StateMachine.Scatter.Exited -= ScatterExited;

            _panel.ProgressReached -= StartBeerBootMinigame;
        }

        #region private methods

        private void ScatterParamedEntered(SpinResponseEx current, SpinResponseEx previous)
        {
            StartMinigameById(current.MinigameId, current);
        }

        private void ScatterExited()
        {
            // Reads the current response from MakeRequest rather than one passed in; only the reel
            // minigame is told that the scatter state is ending.
            if (StateMachine.MakeRequest.CurrentResponse.MinigameId == 1)
            {
                _reelMinigame.ScatterExited();
            }
        }

        /// <summary>
        /// Being async void, the event handler returns at once while the chosen flow runs, and the
        /// state machine continues only when that flow calls Resume or DoStart.
        /// </summary>
        private async void StartMinigameById(int minigameId, SpinResponseEx current)
        {
            switch (minigameId)
            {
                case 1:
                    StartReelScatterMinigame(current);
                    break;
                case 2:
                    await StartBeerBootMinigame(current);
                    break;
                case 3:
                    StartHappyHourMinigame(current);
                    break;
                // Ids with no flow, 0 among them, resume the machine so the spin carries on
                // without a minigame.
                default:
                    StateMachine.Resume();
                    break;
            }
        }

        /// <summary>
        /// Turns an interval action's Done event into a task; a null action gives an already
        /// completed task.
        /// </summary>
        protected Task WrapActionWithTask(Evtero.Actions.AbstractIntervalAction action)
        {
            var taskSource = new TaskCompletionSource<Evtero.Unit>();

            if (action != null)
            {
                // Declared as null first so the closure can refer to itself and unsubscribe, which
                // makes it complete the task only once.
                Action lambda = null;
                lambda = new Action(
                    () =>
                        {
                            action.Done -= lambda;
                            taskSource.SetResult(Evtero.Unit.Nothing);
                        }
                    );

                action.Done += lambda;
            }
            else
            {
                taskSource.SetResult(Evtero.Unit.Nothing);
            }

            return taskSource.Task;
        }

        private async void StartReelScatterMinigame(SpinResponseEx current)
        {
            await _reelMinigame.StartMinigameAnimationAsync(current.ViewReels);

            var result = await _reelMinigame.WaitForResult();

            var winGameResponce = result;

            // A bonus win is checked first, so a result that has both a bonus and free spins takes
            // only the bonus path, switching the response from scatter to bonus before the
            // restart.
            if (winGameResponce != null && winGameResponce.BonusGameWon)
            {
                current.IsScatter = false;
                current.IsBonus = true;

                StateMachine.DoStart(current);
            }
            else if (winGameResponce != null && winGameResponce.WinFreeSpinsCount > 0)
            {
                // For example, a WinFreeSpinsCount of 8 sets Count to 8 and marks the spins as
                // beginning and not a gift, and the mode id is copied as well.
                current.FreeSpins.Count = winGameResponce.WinFreeSpinsCount;
                current.FreeSpins.IsGift = false;
                current.FreeSpins.IsBegin = true;
                
                current.FreeSpinModeId = winGameResponce.FreeSpinModeId;

                StateMachine.DoStart(current);
            }
            else
            {
                // Reached with a null result or with neither a bonus nor free spins.
                StateMachine.Resume();
            }
        }

        private async Task StartBeerBootMinigame(SpinResponseEx current)
        {
            // Stops the machine so no spin runs while the popups are open.
            StateMachine.DoStop();

            if (IsControllerAlive)
            {
                // Creation starts without being awaited, so the beer boot popup loads while the
                // start popup is shown; its win callback shows the end popup with the three values
                // the beer boot popup supplies.
                var scatterPopupTask = this.Create<ScatterMinigamePopup>(_loadingOverlayFactory,
                    () => _uiFactory.CreateAndInitialize<BrewfestBeerBootPopup>(ResourceManager)
                        .WithWinPopup(async (f, t, m) => await ViewContext.Show(_uiFactory.CreateAndInitialize<EndBeerBootBonusPopup>(ResourceManager).WithParams(f, t, m), StopToken))
                        .WithParams(current, _scatterMinigameRequestor, 1));

                await this.CreateAndShowPopup<Evtero.Unit>(_loadingOverlayFactory,
                    () => _uiFactory.CreateAndInitialize<StartBeerBootBonusPopup>(ResourceManager),
                    showingBehaviour: new FadeShowingBeahaviour());

                // Checked again after each await, because the component can stop while a popup is
                // open; in that case Resume is never called.
                if (IsControllerAlive)
                {
                    var scatterPopupResult = await scatterPopupTask;

                    if (IsControllerAlive)
                    {
                        var scatterPopup = scatterPopupResult.Result;

                        var result = await this.ShowPopup(scatterPopup, showingBehaviour: new FadeShowingBeahaviour{ShowDuration = 10f});

                        var spinMiniGameWinResponse = result;

                        // The prize is added only for a completed popup with a result, but Resume
                        // runs either way.
                        if (spinMiniGameWinResponse.IsCompleted && spinMiniGameWinResponse.Result != null)
                        {
                            _balanceComponent.AddBalanceManually(spinMiniGameWinResponse.Result.ProgressivePrizePool);
                        }

                        StateMachine.Resume();
                    }
                }
            }
        }

        private async void StartHappyHourMinigame(SpinResponseEx current)
        {
            // Stops the machine so no spin runs while the popup is open.
            StateMachine.DoStop();

            var result = await this.CreateAndShowPopup(_loadingOverlayFactory,
                () => _uiFactory.CreateAndInitialize<BrewfestHappyHourPopup>(ResourceManager).WithParams(current, _scatterMinigameRequestor, 1));

            if (result.IsCompleted && result.Result != null)
            {
                // Only the count is overwritten; the other FreeSpins fields keep the values the
                // response already had.
                current.FreeSpins.Count = result.Result.TotalFreeSpinCount;
                StateMachine.DoStart(current);
            }
            else
            {
                StateMachine.Resume();
            }
        }

        #endregion
    }
}
