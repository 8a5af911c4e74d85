using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using BRITEVEX.Machines;
using BRITEVEX.Machines.Controllers;
using BRITEVEX.Machines.Controllers.PreloaderStrategy;
using BRITEVEX.Machines.Networking.API;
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
    public class PreloaderControllerTests
    {
        // The loading scene's resources, as the machine's "loading" resource manager hands them out.
        private class LoadingResources : IResourceManager
        {
            private readonly Game _game;
            private readonly Dictionary<string, object> _built = new Dictionary<string, object>();
            public bool Unloaded;

            public LoadingResources(Game game) { _game = game; }

            public void Build<T>(string path) { _built[path] = new SceneObject(_game, null); }
            public bool TryBuild<T>(string path) { Build<T>(path); return true; }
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
            public readonly List<float> Reported = new List<float>();
            public bool WaitForCancel;

            public IResourceManager ResourceManager { get { return null; } }

            public void Init(IGameApi gameApi, IViewContext viewContext, CancellationToken stopToken) { }

            public void Load(IProgress<float> progress, CancellationToken stopToken)
            {
                progress.Report(40);
                Reported.Add(40);
                if (WaitForCancel)
                {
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

            var result = await controller.PreloaderResult;

            var complete = Assert.IsType<PreloaderController<string>.CompleteResult>(result);
            Assert.Equal("machine 42", complete.PreloaderResult);
            Assert.Equal(new[] { 40f, 80f }, strategy.Reported);
            controller.Stop();
            Assert.True(resources.Unloaded);
        }

        [Fact]
        public async Task CancellingWhileLoadingEndsWithCancelResult()
        {
            var game = new Game(null);
            var strategy = new TwoStepStrategy { WaitForCancel = true };
            var controller = Start(game, new LoadingResources(game), strategy);

            while (strategy.Reported.Count == 0)
                await Task.Delay(10);
            controller.Cancel();

            var result = await controller.PreloaderResult;
            Assert.IsType<PreloaderController<string>.CancelResult>(result);
            Assert.Equal(new[] { 40f }, strategy.Reported);
        }
    }
}
