/*
 * Abstract game base that, once the engine calls Initialize, builds the resource manager and
 * derives the screen coordinate system from the assets' declared height and the current display
 * size. It then gives that coordinate system to the graphics device and sets up a gesture
 * translator that forwards long taps, swipes and taps to the subclass's root component manager.
 * Each frame is cleared to black before the base renderer draws.
 */
using System;
using Evtero;
using Evtero.Graphics;
using Evtero.Input;
using SYDENOR.Common.Screen;

namespace SYDENOR.Common
{
    public abstract class SlotsGame : Game, ISlotsGame
    {
        public readonly DateTime GameCreateTime;

        public SlotsGame(IPlatform platform) : base(platform)
        {
            GameCreateTime = DateTime.Now;
            // Passes this game as GameTimer's default pulser from construction onward, before
            // Initialize has run.
            GameTimer.SetDefaultPulser(this);
            GameComponentCollectionOptions.StableSort = false;
        }

        public SYDENOR.Common.Resources.ResourceManager ResourceManager { get; private set; }
        public ScreenController ScreenController { get; private set; }
        public NavigationStack NavigationStack { get; private set; }
        private GesturesTranslator _touchTranslator;
        public GesturesTranslator TouchTranslator => _touchTranslator;

        protected abstract ComponentManager RootComponentManager { get; }

        protected override void Initialize()
        {
            base.Initialize();
            InitializeResources();
            // Must run after InitializeResources, because the translator copies the coordinate
            // system that InitializeResources assigns to the graphics device.
            InitializeTouches();
            NavigationStack = new NavigationStack();
        }

        private void InitializeResources()
        {
            ResourceManager = new SYDENOR.Common.Resources.ResourceManager(this);
            ScreenController = new ScreenController(ResourceManager.CoordinateSystemHeight, Platform.DefaultGraphicsAdapter.CurrentDisplayMode.Size);
            Platform.GraphicsDevice.CoordinateSystem = ScreenController.GameCoordinateSystem;
        }

        private void InitializeTouches()
        {
            _touchTranslator = new GesturesTranslator(Platform.DefaultGraphicsAdapter,
                Platform.GameThreadEnvironment.SynchronizationContext)
            {
                TouchPanel = Platform.TouchPanel,
                CoordinateSystem = Platform.GraphicsDevice.CoordinateSystem
            };
            _touchTranslator.GesturesGroup.LongTap.Retain();
            _touchTranslator.GesturesGroup.Swipe.Retain();
            _touchTranslator.GesturesGroup.Tap.Retain();
            // RootComponentManager is read each time a gesture is translated, not when the handler
            // is attached, so the subclass's property is evaluated per event.
            _touchTranslator.Translated += evnt => RootComponentManager.SendEvent(evnt);
        }

        protected override void OnRenderFrame(GameTime time, SpriteBatchManager manager)
        {
            // Clearing comes first so that everything the base class draws for this frame lands on
            // a black background.
            GraphicsDevice.Clear(Evtero.Graphics.ClearPlane.All, Color.Black);
            base.OnRenderFrame(time, manager);
        }
    }
}
