/*
 * Drives PreloaderController through stub strategies, resource managers and a preloader factory,
 * then awaits its PreloaderResult. TwoStepStrategy reports 40 and then 80, and can be set to fail
 * after 40 or to wait for a cancel after 40. The recorded reports show how far loading got before
 * a complete, a cancel or a failure. A last test compares a controller built over a preloader
 * factory with one given none.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using BRITEVEX.Machines;
using BRITEVEX.Machines.Controllers;
using BRITEVEX.Machines.Controllers.PreloaderBuilder;
using BRITEVEX.Machines.Controllers.PreloaderStrategy;
using BRITEVEX.Machines.Networking.API;
using BRITEVEX.Machines.Resources;
using BRITEVEX.Machines.UI.Controls;
using Evtero;
using Evtero.Scene;
using Evtero.Scene.V3;
using SYDENOR.Common.Controllers;
using SYDENOR.Common.Screen;
using SYDENOR.Common.UI;
using Xunit;

namespace Renvatra.Tests.Machines.Preloading
{
    public class PreloaderControllerTests
    {
        // The loading scene's resources, as the machine's "loading" resource manager hands them out.
        private class LoadingResources : IResourceManager
        {
            private readonly Game _game;
            private readonly Dictionary<string, object> _built = new Dictionary<string, object>();
            /// <summary>
            /// Set by Unload(bool) only, the call made when the whole manager is released.
            /// </summary>
            public bool Unloaded;
            /// <summary>
            /// Counts every Build, including those made through TryBuild, to show whether any scene
            /// was read.
            /// </summary>
            public int Builds;

            public LoadingResources(Game game) { _game = game; }

            public void Build<T>(string path) { Builds++; _built[path] = new SceneObject(_game, null); }
            public bool TryBuild<T>(string path) { Build<T>(path); return true; }
            /// <summary>
            /// Throws for a path never built, so a successful Get proves a Build of that path.
            /// </summary>
            public T Get<T>(string path) where T : class { return _built[path] as T; }
            public Stream OpenStream(string path) { return null; }
            public void Unload<T>(string path, bool dispose = false) where T : class { _built.Remove(path); }
            public void Unload(bool dispose = false) { Unloaded = true; }
            public void Initialize() { }
            public void Dispose() { }
        }

        // A machine's strategy: loads in two steps, reporting progress, then builds the machine's result.
        private class TwoStepStrategy : IPreloaderStrategy<string>
        {
            /// <summary>
            /// Mirrors each value reported to the progress, so a test can see how far Load got.
            /// </summary>
            public readonly List<float> Reported = new List<float>();
            public bool WaitForCancel;
            public bool Fail;

            public IResourceManager ResourceManager { get { return null; } }

            public void Init(IGameApi gameApi, IViewContext viewContext, CancellationToken stopToken) { }

            public void Load(IProgress<float> progress, CancellationToken stopToken)
            {
                // 40 is reported before the fail or wait checks, so every run reports at least 40.
                progress.Report(40);
                Reported.Add(40);
                if (Fail)
                    throw new IOException("machine 42 not downloaded");
                if (WaitForCancel)
                {
                    // Waits up to 10 seconds for a cancel; without one, it continues and reports
                    // 80.
                    stopToken.WaitHandle.WaitOne(TimeSpan.FromSeconds(10));
                    stopToken.ThrowIfCancellationRequested();
                }
                progress.Report(80);
                Reported.Add(80);
            }

            public Task<OperationResult<string>> BuildResult(CancellationToken stopToken)
            {
                return Task.FromResult(new OperationResult<string>("machine 42"));
            }
        }

        private static PreloaderController<string> Start(Game game, LoadingResources resources, TwoStepStrategy strategy)
        {
            var navigation = new SYDENOR.Common.NavigationStack();
            var screen = new MachineScreenController(new ScreenController(1080, new Size(1920, 1080)));
            var controller = new PreloaderController<string>(game, null, null, navigation, screen)
            {
                ResourceManager = resources,
                Strategy = strategy
            };
            new ControllerBuilder<PreloaderController<string>>(controller)
                .WithCanvas(new ContainerNode(game))
                .WithContext(new SYDENOR.Common.UI.ViewContext.ViewContext(new ContainerNode(null), navigation))
                .Build();
            controller.Start();
            return controller;
        }

        [Fact]
        public async Task PreloaderLoadsTheMachineThroughItsStrategyAndCompletesWithTheResult()
        {
            var game = new Game(null);
            var resources = new LoadingResources(game);
            var strategy = new TwoStepStrategy();
            var controller = Start(game, resources, strategy);

            // Start returns before loading ends, so the result is awaited.
            var result = await controller.PreloaderResult;

            var complete = Assert.IsType<PreloaderController<string>.CompleteResult>(result);
            Assert.Equal("machine 42", complete.PreloaderResult);
            Assert.Equal(new[] { 40f, 80f }, strategy.Reported);
            // Stopping the controller releases its loading resources.
            controller.Stop();
            Assert.True(resources.Unloaded);
        }

        [Fact]
        public async Task CancellingWhileLoadingEndsWithCancelResult()
        {
            var game = new Game(null);
            var strategy = new TwoStepStrategy { WaitForCancel = true };
            var controller = Start(game, new LoadingResources(game), strategy);

            // Polls until the first report, so Cancel arrives while Load is waiting on the token.
            while (strategy.Reported.Count == 0)
                await Task.Delay(10);
            controller.Cancel();

            var result = await controller.PreloaderResult;
            Assert.IsType<PreloaderController<string>.CancelResult>(result);
            // Cancelled during the wait, Load never reaches 80.
            Assert.Equal(new[] { 40f }, strategy.Reported);
        }

        [Fact]
        public async Task AStrategyFailingToLoadEndsWithCancelResult()
        {
            var game = new Game(null);
            var strategy = new TwoStepStrategy { Fail = true };
            var controller = Start(game, new LoadingResources(game), strategy);

            // The 10-second delay keeps a preloader that never ends from hanging the test; the
            // assertion below then fails instead.
            var ended = await Task.WhenAny(controller.PreloaderResult, Task.Delay(TimeSpan.FromSeconds(10)));

            Assert.Same(controller.PreloaderResult, ended);
            // A load that throws ends with a cancel result, not a faulted task.
            Assert.IsType<PreloaderController<string>.CancelResult>(await controller.PreloaderResult);
            Assert.Equal(new[] { 40f }, strategy.Reported);
        }

        // The machine's own V3 loading screen, as its preloader factory builds it.
        private sealed class NodePreloader : PreloaderBase
        {
            public readonly List<float> Reported = new List<float>();
            /// <summary>
            /// The loading screen is a fresh container of the same game.
            /// </summary>
            public NodePreloader(Game game) : base(new ContainerNode(game), null) { }
            public override Size GetSize() { return new Size(1920, 1080); }
            public override void Report(float value) { Reported.Add(value); }
            public override void Done() { }
        }

        private sealed class Factory : IPreloaderFactory
        {
            public readonly List<NodePreloader> Built = new List<NodePreloader>();
            private readonly Game _game;
            public Factory(Game game) { _game = game; }
            /// <summary>
            /// Keeps every screen it builds, so a test can check that exactly one was made.
            /// </summary>
            public PreloaderBase Build() { var p = new NodePreloader(_game); Built.Add(p); return p; }
        }

        // The newer generation (preloader factory, navigation by its interface) shows and feeds the factory's loading
        // screen and reads no "scene.object"; given no factory it reads its scene from the resource manager as before.
        [Fact]
        public async Task WithAPreloaderFactoryTheFactorysScreenLoads_WithoutOneTheSceneObject()
        {
            var game = new Game(null);
            var navigation = new SYDENOR.Common.NavigationStack();
            var screen = new MachineScreenController(new ScreenController(1080, new Size(1920, 1080)));
            var factory = new Factory(game);
            var canvas = new ContainerNode(null);
            var resources = new LoadingResources(game);
            // The factory is the constructor's last argument.
            var controller = new PreloaderController<string>(game, null, navigation, screen, factory)
            {
                ResourceManager = resources,
                Strategy = new TwoStepStrategy()
            };
            new ControllerBuilder<PreloaderController<string>>(controller)
                .WithCanvas(new ContainerNode(game))
                .WithContext(new SYDENOR.Common.UI.ViewContext.ViewContext(canvas, navigation))
                .Build();
            controller.Start();

            var preloader = Assert.Single(factory.Built);
            // The factory's screen is placed in the view context's canvas.
            Assert.Contains(preloader, canvas.Children);
            Assert.IsType<PreloaderController<string>.CompleteResult>(await controller.PreloaderResult);
            // After the strategy's 40 and 80, the controller itself reports 95 to the screen.
            Assert.Equal(new[] { 40f, 80f, 95f }, preloader.Reported);
            // With a factory, no scene is built through the resource manager.
            Assert.Equal(0, resources.Builds);

            // Given no factory, the controller falls back to reading its scene.
            var older = new PreloaderController<string>(game, null, navigation, screen, null)
            {
                ResourceManager = new LoadingResources(game),
                Strategy = new TwoStepStrategy()
            };
            // Only built, not started, yet "scene.object" must already be readable, because Get
            // would throw for a path that was not built.
            new ControllerBuilder<PreloaderController<string>>(older).WithCanvas(new ContainerNode(game)).Build();
            Assert.NotNull(older.ResourceManager.Get<SceneObject>("scene.object"));
        }
    }
}
