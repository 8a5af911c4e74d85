/*
 * Left-side panel controller for onboarding progress. On start it creates the progress container
 * view asynchronously, places it at the landscape top-left and passes it to Ready. It then
 * subscribes to completion of the "OnBoardingProgress" tutorial and runs the tutorial show command
 * with the container. When that tutorial completes, the panel reports zero width and deactivates.
 * Load and Unload re-initialize or tear down the container's content, and disposal releases the
 * subscription and the view.
 */
using System;
using System.Threading.Tasks;
using Core.Controllers.Infra;
using EventBus;
using Evtero.Ext;
using SYDENOR.Common.Screen;
using SYDENOR.Common.UI;
using SYDENOR.Common.View;
using BRITEVEX.AutofacExtensions.Factories;
using BRITEVEX.LeftSideBar;
using BRITEVEX.Machines.OnBoarding.View;
using BRITEVEX.Tutorial.Api.Command;
using XLog;

namespace BRITEVEX.Machines.OnBoarding.Controller
{
    public class OnBoardingPanelController : LeftPanelFeatureController
    {
        private static readonly Logger Log = LogManager.Default.GetLogger(nameof(OnBoardingPanelController));

        private readonly ScreenSettings _screenSettings;
        private readonly IEventBusService _eventBusService;
        private readonly ICommandFactory _commandFactory;

        private OnBoardingProgressContainerView _progressContainer;
        /// <summary>
        /// Set before the first await in OnStart, so a repeated start never creates a second
        /// container.
        /// </summary>
        private bool _isInitialized;
        private IDisposable _completeTutorialSubscription;

        public OnBoardingPanelController(UIFactory uiFactory, IOverlayFactory overlayFactory,
            ScreenSettings screenSettings, IEventBusService eventBusService,
            ICommandFactory commandFactory)
            : base(uiFactory, overlayFactory)
        {
            _screenSettings = screenSettings;
            _eventBusService = eventBusService;
            _commandFactory = commandFactory;
        }

        public override bool HasFastInitialization => true;

        protected override void OnInitialize()
        {
        }

        protected override async void OnStart()
        {
            if (_isInitialized)
            {
                return;
            }

            _isInitialized = true;
            await CreateAndAddContainer();

            // If the controller died during creation, CreateAndAddContainer has already disposed
            // the view and left _progressContainer null, so none of the steps below may run.
            if (!IsControllerAlive)
            {
                return;
            }

            Ready(_progressContainer);

            // The filter passes only completions whose type is "OnBoardingProgress"; completions
            // of other tutorials never reach OnTutorialCompleted.
            _completeTutorialSubscription = _eventBusService.Subscribe<string>(
                "BRITEVEX.Tutorial",
                "TutorialCompleted",
                OnTutorialCompleted,
                type => type == "OnBoardingProgress");

            _commandFactory.Get<IShowTutorialCommand>().Execute("OnBoardingProgress", this,
                _progressContainer);
            
            // Reports the container's current width, which is the inner panel's bounding width, to
            // the width listeners.
            _progressContainer.ChangeWidth(_progressContainer.Offset);
        }

        private async Task CreateAndAddContainer()
        {
            var container = await UIFactory.CreateAndInitializeAsync<OnBoardingProgressContainerView>(StopToken);
            if (!IsControllerAlive)
            {
                container.DisposeIfNotNull();
                return;
            }
            _progressContainer = container;
            _progressContainer.TransformModel.Position =
                _screenSettings.LandscapeCoordinateSystem.GetLeftTop();
        }

        private void OnTutorialCompleted(string type)
        {
            // Zero width is reported before deactivation, so width listeners see the collapse
            // before the Deactivated event fires.
            _progressContainer.ChangeWidth(0);
            _progressContainer.Deactivate();
        }

        /// <summary>
        /// Null until the asynchronous creation in OnStart finishes.
        /// </summary>
        public override ILeftSidePanel Panel => _progressContainer;

        public override void Load()
        {
            // Skipped while the container is not yet created or the controller is unloaded.
            if (_progressContainer != null && State != ControllerState.Unloaded)
            {
                _progressContainer.Initialize();
            }
        }

        public override void Unload()
        {
            if (_progressContainer != null && State != ControllerState.Unloaded)
            {
                _progressContainer.Deinitialize();
                _progressContainer.ContentManager.UnloadHierarchy();
            }
        }

        protected override void OnStop()
        {
        }

        protected override void OnDispose()
        {
            _completeTutorialSubscription.DisposeIfNotNull();
            _progressContainer.DisposeIfNotNull();
            _progressContainer = null;
        }
    }
}
