using System.Threading;
using Evtero;
using SYDENOR.Common.Navigation;
using BRITEVEX.Machines.Controllers.PreloaderBuilder;
using BRITEVEX.Machines.Networking.API;
using BRITEVEX.Machines.UI.Controls;

namespace BRITEVEX.Machines.Controllers
{
    /// <summary>
    /// The newer generation of the preloader controller, on the same class as the older one: its loading screen is
    /// a V3 <see cref="PreloaderBase"/> that the machine's <see cref="IPreloaderFactory"/> builds (a subclass may build
    /// another in <see cref="BuildPreloader"/>, as MachineGamePreloaderController does for a new player's welcome
    /// splash), rather than the older "scene.object" read from <see cref="ResourceManager"/>; it registers on the
    /// navigation stack by its interface. The rest (strategy, loading, results, cancelling) is the older one's.
    /// </summary>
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

        /// <summary>The loading screen of the newer generation: the machine's own, from the preloader factory.</summary>
        protected virtual PreloaderBase BuildPreloader()
        {
            return _preloaderFactory.Build();
        }

        // The newer generation's initializing: the built loading screen, fitted to the screen's aspect. False for the
        // older generation (no preloader factory), which reads its scene from the resource manager.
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
