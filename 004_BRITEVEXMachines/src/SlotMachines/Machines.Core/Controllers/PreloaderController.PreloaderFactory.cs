/*
 * Adds factory-based preloader creation to the preloader controller. The constructor stores the
 * collaborators and creates a cancellation source. InitializeFromFactory builds the preloader and
 * fits it to the screen's aspect.
 */
using System.Threading;
using Evtero;
using SYDENOR.Common.Navigation;
using BRITEVEX.Machines.Controllers.PreloaderBuilder;
using BRITEVEX.Machines.Networking.API;
using BRITEVEX.Machines.UI.Controls;

namespace BRITEVEX.Machines.Controllers
{
    public partial class PreloaderController<TResult>
    {
        private readonly IPreloaderFactory _preloaderFactory;

        public PreloaderController(Game game, IGameApi gameApi, INavigationStack navigationStack, MachineScreenController screenController,
            IPreloaderFactory preloaderFactory)
        {
            _game = game;
            _gameApi = gameApi;
            _navigationStack = navigationStack;
            _screenController = screenController;
            _preloaderFactory = preloaderFactory;

            _cancelationSource = new CancellationTokenSource();
        }

        protected Game Game
        {
            get { return _game; }
        }

        /// <summary>
        /// Overridable; the default asks the factory directly, so it expects a non-null factory.
        /// </summary>
        protected virtual PreloaderBase BuildPreloader()
        {
            return _preloaderFactory.Build();
        }

        /// <summary>
        /// Returns false when there is no factory, leaving _preloader unchanged. Otherwise the
        /// preloader is built first and then fixed for aspects.
        /// </summary>
        private bool InitializeFromFactory()
        {
            if (_preloaderFactory == null)
                return false;

            _preloader = BuildPreloader();
            _screenController.FixSlotSceneForAspects(_preloader, _preloader.GetSize());
            return true;
        }
    }
}
