/*
 * Bottom panel for respin games that restores the respin total win when the game initializes.
 * CreateShowTotalWinInfoPresenter creates the respin presenter and keeps a reference to it. A
 * handler subscribed to InitGame.Entered between OnStart and OnStop uses that reference. If the
 * initial response is a respin, the handler gives it to the presenter and shows its collapsing win
 * as the total.
 */
#region using

using Evtero;
using SYDENOR.Common.Resources;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.Components.Autospins;
using BRITEVEX.Machines.Slots.Components.BottomPanelBlocks;
using BRITEVEX.Machines.Slots.Components.BottomPanelComponents;
using BRITEVEX.Machines.Slots.Components.Infra.StateMachine;
using BRITEVEX.Machines.UI;
using BRITEVEX.Shared;
using BRITEVEX.Shared.Common.Model;
using BRITEVEX.Shared.Common.Views.Overlays;

#endregion

namespace BRITEVEX.Machines.Slots.Games.Common.Respin
{
    internal class RespinBottomPanelComponent : DefaultBottomPanelComponent
    {
        #region Constructors

        public RespinBottomPanelComponent(Game game, BetManager betManager, ResourceManager resourceManager, UIFactory uiFactory, MachinesUIFactory machinesUiFactory, IOverlayFactory loadingOverlayFactory, GameSession gameSession, MachinesEventAggregator machinesEventAggregator, AutospinFeature autospinFeature) : base(game, betManager, resourceManager, uiFactory, machinesUiFactory, loadingOverlayFactory, gameSession, machinesEventAggregator, autospinFeature)
        {
        }

        #endregion

        #region Overrides of DefaultBottomPanelComponent

        protected override void OnStart()
        {
            base.OnStart();
            // Subscribed after base.OnStart and removed in OnStop before base.OnStop, so the
            // handler lives exactly as long as the component runs.
            StateMachine.InitGame.Entered += RecoverRespinTotalWin;
        }

        protected override void OnStop()
        {
            StateMachine.InitGame.Entered -= RecoverRespinTotalWin;
            base.OnStop();
        }

        /// <summary>
        /// Set only by CreateShowTotalWinInfoPresenter; RecoverRespinTotalWin dereferences it, so
        /// that factory method must have run before InitGame is entered.
        /// </summary>
        private RespinShowTotalWinInfoPresenter _winPresenter;

        private void RecoverRespinTotalWin()
        {
            // Storing the response also makes the presenter skip its spin-request handling for the
            // next respin and use the larger win when spins end.
            if (RespinUtils.IsRespin(StateMachine.InitGame.CurrentResponse))
            {
                _winPresenter.SetResponse(StateMachine.InitGame.CurrentResponse);
                _winPresenter.SetTotalWin(StateMachine.InitGame.CurrentResponse.CollapsingWinAmount);
            }
        }

        protected override ShowTotalWinInfoPresenter CreateShowTotalWinInfoPresenter()
        {
            // The component passes itself as the reel state provider and uses the bottom panel
            // both as the info block and as the frame pulse source.
            _winPresenter = new RespinShowTotalWinInfoPresenter(BottomPanel, this, BottomPanel.FramePulse, _betManager);
            return _winPresenter;
        }
        #endregion
    }
}
