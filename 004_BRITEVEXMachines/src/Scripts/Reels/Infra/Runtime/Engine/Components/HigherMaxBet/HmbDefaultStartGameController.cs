/*
 * Shows the presenter once the state machine finishes its init-to-idle transition. Subscribe and
 * Unsubscribe attach and detach OnInitGameEvent on StateMachine.InitToIdle.Finished. That handler
 * sets StartGame in the shared _conditions field and asks the base class to show.
 * GetRequiredCondition requires StartGame, or Skip when the current response still has respins.
 * The presenter always gets a fixed 20_000.
 */
using Core.Controllers.Infra.Events;
using ReelsEngine.BaseGame.StateMachine.States;
using SYDENOR.Common.View;
using BRITEVEX.AutofacExtensions.Factories;
using BRITEVEX.Machines.Bind;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.Components.Composite;
using BRITEVEX.RemoteResourcesExtensions.Assets;
using BRITEVEX.CommonViews.Items;
using System.Threading.Tasks;

namespace BRITEVEX.Machines.Slots.Components.HigherMaxBet
{
    public class HmbDefaultStartGameController : HmbPriorityController
    {
        public HmbDefaultStartGameController(UIFactory uiFactory, CommandFactory commandFactory, IOverlayFactory loadingOverlayFactory, IRemoteAssetsHandler assetsHandler, Navigator navigator, IHmbTracker hmbTracker, HmbResourceComponent hmbResourceTracker) : base(uiFactory, commandFactory, loadingOverlayFactory, assetsHandler, navigator, hmbTracker, hmbResourceTracker)
        {
        }

        protected override void Subscribe()
        {
            StateMachine.InitToIdle.Finished += OnInitGameEvent;
        }

        protected override void Unsubscribe()
        {
            // Detaching the same handler that Subscribe added stops later transitions from
            // reaching this controller.
            StateMachine.InitToIdle.Finished -= OnInitGameEvent;
        }

        protected virtual void OnInitGameEvent()
        {
            _conditions |= Conditions.StartGame;
            // StartGame is set before the show request, so the base class sees the flag when it
            // runs.
            OnActionShow();
        }

        protected override Task CreateAndShow()
        {
            Presenter = CreatePresenter(20_000);
            return Presenter.ShowResult();
        }

        protected override Conditions GetRequiredCondition()
        {
            var cr = ((ResponseState<Machines.Networking.Model.SpinResponseEx>)GameEnvironment.GameStateMachine.MakeRequest).CurrentResponse;
            var result = Conditions.StartGame;

            // Any remaining respin, for example RespinCount 2, returns Skip instead of StartGame.
            if (cr.RespinCount > 0)
            {
                result = Conditions.Skip;
            }

            return result;
        }
    }
}
