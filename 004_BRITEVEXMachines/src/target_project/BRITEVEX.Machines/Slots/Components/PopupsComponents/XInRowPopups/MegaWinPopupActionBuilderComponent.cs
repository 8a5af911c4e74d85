/*
 * Defers the mega-win popup: HandleEvent only records the spin response, and BuildMegaWinAction
 * returns an interval action that shows the base popup for that response when the action runs.
 */
using System.Threading.Tasks;
using Evtero.Actions.Interval;
using BRITEVEX.AutofacExtensions.Factories;
using BRITEVEX.CommonViews.Overlays;
using BRITEVEX.Machines.Networking.Model;

namespace BRITEVEX.Machines.Slots.Components.PopupsComponents.LobbyPopups
{
    internal class MegaWinPopupActionBuilderComponent : MegaWinPopupComponent
    {
        private SpinResponseEx _currentResponse;

        public MegaWinPopupActionBuilderComponent(ComponentFactory componentFactory,ControllerFactory controllerFactory, InvisibleOverlayFactory loadingOverlayFactory)
            : base(componentFactory, controllerFactory, loadingOverlayFactory)
        {
        }

        public override Task HandleEvent(SpinResponseEx current, SpinResponseEx previous)
        {
            // Nothing is shown here; the response is kept for the action that BuildMegaWinAction
            // creates.
            _currentResponse = current;
            return Core.Utils.TaskUtils.CompletedTask;
        }

        public AbstractIntervalAction BuildMegaWinAction()
        {
            return new Evtero.Actions.Interval.FuncIntervalAction(async () =>
            {
                // The action uses whichever response HandleEvent stored last, with no previous
                // response.
                await base.HandleEvent(_currentResponse, null);
            }, false);
        }
    }
}
