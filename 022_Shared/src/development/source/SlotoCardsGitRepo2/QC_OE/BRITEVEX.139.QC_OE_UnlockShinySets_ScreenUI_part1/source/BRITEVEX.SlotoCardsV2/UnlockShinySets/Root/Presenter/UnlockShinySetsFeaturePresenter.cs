/*
 * Ties the feature's message handling to this presenter's lifetime: handling starts on initialize
 * and stops on dispose, so unlock messages are processed only while the presenter is alive.
 */
namespace BRITEVEX.SlotoCardsV2.UnlockShinySets.Root.Presenter
{
    using System.Threading.Tasks;
    using Evtero;
    using Viper;
    using Interactor;

    public class UnlockShinySetsFeaturePresenter : PresenterBase
    {
        private readonly IUnlockShinySetsFeatureInteractor _interactor;

        public UnlockShinySetsFeaturePresenter(IUnlockShinySetsFeatureInteractor interactor)
        {
            _interactor = interactor;
        }

        protected override Task OnInitialize()
        {
            _interactor.StartMessageHandling();
            return Task.FromResult(Unit.Nothing);
        }

        protected override void OnDispose()
        {
            _interactor.StopMessageHandling();
        }
    }
}
