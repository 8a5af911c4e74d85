/*
 * Shows this game's progress-panel popups at most once per spin. A flag is cleared each time the
 * state machine enters MakeRequest and is set before popups are shown, either on recovery or when
 * progress is reached. If the panel reports a skipped animation, the slider's states are played
 * first. After the popups, the wait action is then skipped, EnableBottomPanel and EnableChaetArea
 * events are sent, and the skip flag is reset. The multiplier popup is built with an "X{0}" button
 * text pattern and a "dim" lose state.
 */
using System;
using System.Threading.Tasks;
using Evtero;
using Evtero.Ext;
using Evtero.Scene;

using SYDENOR.Common.Controllers.Concrete.Infra;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.Components;
using BRITEVEX.Machines.Slots.Components.ProgressPanel;
using BRITEVEX.Machines.UI;
using BRITEVEX.Shared;
using BRITEVEX.Shared.API.Model.GameNRE;
using BRITEVEX.Shared.Common.Views.Overlays;
using BRITEVEX.Shared.ModelExtensions;
using BRITEVEX.Shared.TaggedLogging;

namespace BRITEVEX.Machines.Slots.Games.Game336
{
    internal class WizardOfLuckProgressPanelPopupsComponent : ProgressPanelPopupsComponent
    {
        private readonly MachinesEventAggregator _aggregator;
        private readonly WizardOfLuckProgressPanelComponent _specificPanelComponent;

        private bool _isShownThisSpin;

        public WizardOfLuckProgressPanelPopupsComponent(IOverlayFactory loadingOverlayFactory,
                                                        MachinesUIFactory uiFactory,
                                                        ScatterMinigameRequestorComponent minigameRequestorComponent,
                                                        ProgressPanelComponent panel,
                                                        ProgressPaneldBalanceComponent balanceComponent,
                                                        WizardOfLuckBottomPanelComponent bottomPanelComponent,
                                                        MachinesEventAggregator aggregator)
            : base(
                loadingOverlayFactory, uiFactory, minigameRequestorComponent, panel, 
                balanceComponent, bottomPanelComponent)
        {
            _aggregator = aggregator;
            // The cast throws if panel is not a WizardOfLuckProgressPanelComponent, so this
            // component only works with that concrete panel.
            _specificPanelComponent = (WizardOfLuckProgressPanelComponent) panel;
        }

        protected override void OnStart()
        {
            base.OnStart();
            // The handler is added here and removed in OnStop, so the per-spin reset only runs
            // while the component is started.
            StateMachine.MakeRequest.Entered += MakeRequestOnEntered;
        }

        protected override void OnStop()
        {
            base.OnStop();
            StateMachine.MakeRequest.Entered -= MakeRequestOnEntered;
        }

        private void MakeRequestOnEntered()
        {
            // Clearing the flag at each new request lets the next spin show popups again.
            _isShownThisSpin = false;
        }

        protected override async void ShowPopupsOnRecovery(SpinResponseEx current, SpinResponseEx previous)
        {
            // Only a StartGameResponseEx shows popups on recovery. Setting the flag first makes a
            // later progress-reached call in the same spin do nothing.
            if (current is StartGameResponseEx)
            {
                _isShownThisSpin = true;
                await ShowPopups(current);
            }
        }

        protected override async Task ShowPopupsOnProgressReached(SpinResponseEx current)
        {
            // Guards against a second popup sequence within one spin. The flag is set before any
            // await, so a call arriving while popups are still showing is also skipped.
            if (!_isShownThisSpin)
            {
                _isShownThisSpin = true;
                if (_specificPanelComponent.IsAnimationSkipped)
                {
                    // The slider is posted "default_0", then after 500 ms "win", and the code
                    // waits for the win state's full duration before any popup opens.
                    var slider = GameEnvironment.RootScene.FindById<SceneObject>("slider");
                    slider.PostStateMachineEvent("default_0");
                    await GameTimer.Wait(500);
                    slider.PostStateMachineEvent("win");
                    await GameTimer.Wait(
                        (int) slider.FindStateDuration("win"));
                }
                await ShowPopups(current);

                // Runs only after the popups have finished. Panel animations are aborted, then the
                // after-bonus values are applied.
                _specificPanelComponent.AbortAllPanelAnimations();
                _specificPanelComponent.SetAfterBonusValues();
                if (_specificPanelComponent.IsAnimationSkipped)
                {
                    GameEnvironment.GetActionPlanBuilder<WizardOfLuckActionPlanBuilder>().WaitAction.Skip = true;
                    _aggregator.EnableBottomPanel.OnNext(Unit.Nothing);
                    _aggregator.EnableChaetArea.OnNext(Unit.Nothing);
                    // Reset last, so the skip handling applies to this one popup sequence only.
                    _specificPanelComponent.IsAnimationSkipped = false;
                }
            }
        }

        protected override async Task<SYDENOR.Common.UI.OperationResult<SpinMiniGameWinResponse>> ShowMultiplayerPopup(SpinResponseEx current)
        {
            var result = await this.CreateAndShowPopup(_loadingOverlayFactory, () => _uiFactory.CreateAndInitialize<WizardOfLuckProgressPanelMultiplierPopup>(ResourceManager)
                .WithParams(current, _minigameRequestorComponent)
                .WithNames(new ProgressPopupNameConvention {Button_Text_Pattern = "X{0}", Lose_State = "dim"}));
            return result;
        }
    }
}
