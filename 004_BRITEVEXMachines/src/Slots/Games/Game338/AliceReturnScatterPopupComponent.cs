/*
 * Shows the scatter wheel popup each time the state machine enters its Scatter state, and turns
 * the popup's result into the next step of the spin flow. OnStart subscribes the handler and
 * OnStop removes it, so popups appear only between those calls. Freespin results are merged into
 * the current spin response, and the machine is started again with that response. A bonus result
 * raises a bonus-game event, and an error or an uncompleted popup just resumes.
 */
namespace BRITEVEX.Machines.Slots.Games.Game338
{
    using System;
    using SYDENOR.Common.UI;
    using BRITEVEX.Machines.Controllers.Events;
    using BRITEVEX.Machines.Networking.Model;
    using BRITEVEX.Machines.Slots.Components;
    using BRITEVEX.Machines.UI;
    using BRITEVEX.Shared;
    using BRITEVEX.Shared.Common.Views.Overlays;

    internal class AliceReturnScatterPopupComponent : SlotComponentBase
    {
        private readonly IOverlayFactory _loadingOverlayFactory;
        private readonly MachinesUIFactory _uiFactory;
        private readonly ScatterMinigameRequestorComponent _minigameRequestorComponent;

        public AliceReturnScatterPopupComponent(IOverlayFactory loadingOverlayFactory, MachinesUIFactory uiFactory, ScatterMinigameRequestorComponent minigameRequestorComponent)
        {
            _loadingOverlayFactory = loadingOverlayFactory;
            _uiFactory = uiFactory;
            _minigameRequestorComponent = minigameRequestorComponent;
        }

        protected override void OnInitialize()
        {
            base.SetViewContext(GameViewContext);
        }

        protected override void OnStart()
        {
            StateMachine.Scatter.ParamedEntered += ShowPopup;
        }

        protected override void OnStop()
        {
            StateMachine.Scatter.ParamedEntered -= ShowPopup;
        }

        private async void ShowPopup(SpinResponseEx current, SpinResponseEx previous)
        {
            var res = await this.CreateAndShowPopup(_loadingOverlayFactory, () => CreatePopup());
            // When the popup task did not complete, no reward applies and the machine only
            // resumes.
            if (res.IsCompleted)
            {
                switch (res.Result.Type)
                {
                    case ScatterPopupResultType.Error:
                        StateMachine.Resume();
                        break;

                    case ScatterPopupResultType.RegularFreespins:
                    case ScatterPopupResultType.WildReelsFreespins:
                        current.FreeSpinModeId = res.Result.FreespinModeId;
                        // Spins are added to any already counted: 3 remaining plus a 15-spin
                        // sector gives 18.
                        current.FreeSpins.Count += res.Result.FeaturesCount;
                        current.FreeSpins.IsBegin = true;
                        current.FreeSpins.IsGift = false;
                        // The machine is started again with the updated response rather than
                        // resumed.
                        StateMachine.DoStart(current);
                        break;

                    case ScatterPopupResultType.BonusGame:
                        DispatchBubblingEvent(new BonusGameStartEvent(false));
                        // if we are already in free spins we shouldn't resume
                        if (GameEnvironment.SlotState.IsFreespins == false)
                        {
                            StateMachine.Resume();
                        }
                        break;

                    // The popup only produces Error, the two freespin types and BonusGame, so any
                    // other type throws here.
                    default:
                        throw new ArgumentOutOfRangeException();
                }
            }
            else
            {
                StateMachine.Resume();
            }
        }

        /// <summary>
        /// Passing StopToken lets the popup drop exceptions raised after this component's stop
        /// token is cancelled.
        /// </summary>
        private Popup<ScatterPopupResult> CreatePopup()
        {
            return _uiFactory.CreateAndInitialize<AliceReturnScatterPopup>(ResourceManager).WithRequestor(_minigameRequestorComponent).WithStopToken(StopToken);
        }
    }
}
