/*
 * Runs a real PreloaderController over a Strategy whose start-bonus request returns the result the
 * test supplies. It then returns the controller's PreloaderResult task. The strategy loads no
 * resources, so the outcome can only come from how the controller reads that request result. Each
 * call to Preload builds its own game, navigation stack, screen controller and canvas.
 */
using System.Collections.Generic;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using BRITEVEX.GameNRE.Model;
using BRITEVEX.Machines;
using BRITEVEX.Machines.Controllers;
using BRITEVEX.Machines.Controllers.PreloaderResults;
using BRITEVEX.Machines.Controllers.PreloaderStrategy;
using BRITEVEX.Machines.Networking.API;
using BRITEVEX.Machines.Networking.Common;
using BRITEVEX.Machines.Resources;
using Evtero;
using Evtero.Scene;
using Evtero.Scene.V3;
using SYDENOR.Common.Controllers;
using SYDENOR.Common.Screen;
using SYDENOR.Common.UI;
using Xunit;

namespace Renvatra.Tests.Machines.Preloading
{
    public class NewerStrategyResultTests
    {
        /// <summary>
        /// Gives each built path a bare SceneObject so the controller can read its scenes without
        /// any art; Get on a path never built throws from the dictionary's indexer.
        /// </summary>
        private class LoadingResources : IResourceManager
        {
            private readonly Game _game;
            private readonly Dictionary<string, object> _built = new Dictionary<string, object>();

            public LoadingResources(Game game) { _game = game; }

            public void Build<T>(string path) { _built[path] = new SceneObject(_game, null); }
            public bool TryBuild<T>(string path) { Build<T>(path); return true; }
            public T Get<T>(string path) where T : class { return _built[path] as T; }
            public Stream OpenStream(string path) { return null; }
            public void Unload<T>(string path, bool dispose = false) where T : class { _built.Remove(path); }
            public void Unload(bool dispose = false) { }
            public void Initialize() { }
            public void Dispose() { }
        }

        // A newer bonus xml strategy whose start request answered as given (RequestBonusXmlPreloaderStrategy's
        // request); the bonus's config and scenes (art) are not read.
        private class Strategy : AbstractBonusXmlPreloaderStrategy
        {
            private readonly MachinesRequestResult<CommonResponse> _answer;

            /// <summary>
            /// All four base dependencies are null, so the test relies on ContinueInit and
            /// GetStartBonusResponse below being overridden.
            /// </summary>
            public Strategy(MachinesRequestResult<CommonResponse> answer) : base(null, null, null, null) { _answer = answer; }

            protected override void ContinueInit(IGameApi gameApi, IViewContext viewContext, CancellationToken stopToken)
            {
                // An empty set of loaders, so loading has nothing to fetch.
                Components = new IResourceLoader[0];
            }

            /// <summary>
            /// The request answers at once with the result given to the constructor.
            /// </summary>
            protected override Task<MachinesRequestResult<CommonResponse>> GetStartBonusResponse() { return Task.FromResult(_answer); }
        }

        private static Task<PreloaderController<BonusPreloaderResultBase>.ResultBase> Preload(MachinesRequestResult<CommonResponse> answer)
        {
            var game = new Game(null);
            var navigation = new SYDENOR.Common.NavigationStack();
            // The screen is a 1920 by 1080 view for a height of 1080.
            var controller = new PreloaderController<BonusPreloaderResultBase>(game, null, null, navigation,
                new MachineScreenController(new ScreenController(1080, new Size(1920, 1080))))
            {
                ResourceManager = new LoadingResources(game),
                Strategy = new Strategy(answer)
            };
            // The canvas and view context are attached before Start, which shows the loading scene
            // in them.
            new ControllerBuilder<PreloaderController<BonusPreloaderResultBase>>(controller)
                .WithCanvas(new ContainerNode(game))
                .WithContext(new SYDENOR.Common.UI.ViewContext.ViewContext(new ContainerNode(null), navigation))
                .Build();
            controller.Start();
            // Completes with the controller's stop or cancel result, and the test awaits it.
            return controller.PreloaderResult;
        }

        // The bonus preloader reads a newer strategy's request result: invalid (the bonus was already played) stops it,
        // cancelled cancels it.
        [Fact]
        public async Task An_invalid_start_stops_the_preloader_and_a_cancelled_one_cancels_it()
        {
            Assert.IsType<PreloaderController<BonusPreloaderResultBase>.StopResult>(
                await Preload(MachinesRequestResult<CommonResponse>.InvalidResult));
            Assert.IsType<PreloaderController<BonusPreloaderResultBase>.CancelResult>(
                await Preload(MachinesRequestResult<CommonResponse>.CancelledResult));
        }
    }
}
