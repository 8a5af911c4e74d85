/*
 * Defers the mega-win popup so it can run at a chosen point in a spin's animation plan.
 * `HandleEvent` only records the current response and finishes at once. `CheckMegaWinAction` later
 * runs the base popup handling with that stored response and a null previous response. So
 * `HandleEvent` has to have been called for the spin before the action executes.
 */
namespace BRITEVEX.Machines.Slots.Games.Game320
{
    using System.Threading.Tasks;

    using Autofac;

    using Evtero.Actions;
    using Evtero.Ext;

    using ReelsEngine.BaseGame;

    using SYDENOR.Common.Controllers;
    using InvisibleOverlayFactory = BRITEVEX.CommonViews.Overlays.InvisibleOverlayFactory;
    using SYDENOR.Common.Controllers.Infra;

    using BRITEVEX.Machines.Networking.Model;
    using BRITEVEX.Machines.Slots.Components.PopupsComponents.LobbyPopups;
    using BRITEVEX.Shared;
    using BRITEVEX.Shared.Common.Views.Overlays;

    internal class MagicTrixieMegaWinPopupComponent : MegaWinPopupComponent
    {
        public MagicTrixieMegaWinPopupComponent(
            ComponentFactory componentFactory,
            ControllerFactory controllerFactory,
            InvisibleOverlayFactory loadingOverlayFactory)
            : base(componentFactory, controllerFactory, loadingOverlayFactory)
        {
        }

        /// <summary>
        /// The stored response is read when the action runs, not when it is created. The action
        /// therefore uses the most recent response given to `HandleEvent`.
        /// </summary>
        public AbstractIntervalAction CheckMegaWinAction()
        {
            return
                new FuncAction(
                    async () => { await base.HandleEvent(this._currentResponse, null); });
        }

        /// <summary>
        /// Stays null until the first `HandleEvent`, and is overwritten on every event.
        /// </summary>
        private SpinResponseEx _currentResponse = null;
        public override Task HandleEvent(SpinResponseEx current, SpinResponseEx previous)
        {
            this._currentResponse = current;
            return TaskUtils.CompletedTask;
        }
    }
}
