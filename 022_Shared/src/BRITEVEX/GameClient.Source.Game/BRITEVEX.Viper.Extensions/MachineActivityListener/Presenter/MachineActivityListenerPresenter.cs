/*
 * Completes once the machine is idle. During initialization it completes at once if the view
 * context is not initialized or the interactor already reports idle; otherwise it completes on the
 * interactor's next BecomeIdle event.
 */
using SYDENOR.Common.View.Communication;

using System.Threading.Tasks;
using BRITEVEX.Viper.Extensions.MachineActivityListener.Interactor;

namespace BRITEVEX.Viper.Extensions.MachineActivityListener.Presenter
{
    public class MachineActivityListenerPresenter : PresenterBase
    {
        private readonly IObservableViewContext _viewContext;
        private readonly IMachineActivityListenerInteractor _interactor;

        public MachineActivityListenerPresenter(IObservableViewContext viewContext,
            IMachineActivityListenerInteractor interactor)
        {
            _viewContext = viewContext;
            _interactor = interactor;
        }

        protected override Task OnInitialize()
        {
            if (_viewContext.ViewContextApplicationState == ObservableViewApplicationState.NotInitialized ||
                _interactor.IsIdle)
                Complete();
            
            // The handler is attached even when Complete has just been called, and OnDispose
            // detaches it.
            _interactor.BecomeIdle += OnMachineBecomeIdle;
            return Task.CompletedTask;
        }

        protected override void OnDispose()
        {
            _interactor.BecomeIdle -= OnMachineBecomeIdle;
        }

        private void OnMachineBecomeIdle()
        {
            Complete();
        }
    }
}
