/*
 * Runs task result nodes through a manager built on an Autofac container and a running game. A
 * node with a dependency must wait until another node sets that result. A node that throws ends
 * the run, and its exception is exposed by the manager.
 */
using System;
using System.Collections.Concurrent;
using System.Threading;
using System.Threading.Tasks;
using Autofac;
using Evtero;
using SYDENOR.Common.Utils.TaskResultNode;
using Xunit;

namespace Renvatra.Tests.Common
{
    public class TaskResultNodeTests
    {
        /// <summary>
        /// It is static so the container-built node classes can log their runs to it. Run empties
        /// it first because all tests share it.
        /// </summary>
        private static readonly ConcurrentQueue<string> Ran = new ConcurrentQueue<string>();

        private class LoadProfile : TaskResultNodeBase
        {
            public override async Task Execute()
            {
                // Because of the delay, a BuildLobby that ignored its dependency would log before
                // "profile".
                await Task.Delay(30);
                Ran.Enqueue("profile");
                SetResult("profile", "vip");
            }
        }

        private class BuildLobby : TaskResultNodeBase
        {
            public override Task Execute()
            {
                Ran.Enqueue("lobby for " + GetResult("profile"));
                return Task.CompletedTask;
            }
        }

        private class FailingLogin : TaskResultNodeBase
        {
            public override Task Execute() => throw new InvalidOperationException("login failed");
        }

        private static Exception Run(params Action<TaskResultNodeManager>[] adds)
        {
            while (Ran.TryDequeue(out _)) { }
            var builder = new ContainerBuilder();
            builder.RegisterType<LoadProfile>();
            builder.RegisterType<BuildLobby>();
            builder.RegisterType<FailingLogin>();
            var platform = new TestPlatform();
            var game = new Game(platform);
            game.Run();
            var manager = new TaskResultNodeManager(builder.Build(), game);
            foreach (var add in adds)
                add(manager);

            // The run goes on a worker thread while this thread pumps frames on the test
            // platform's window. The loop stops when the run ends or after ten seconds. If the run
            // times out, the assertion below fails.
            var run = Task.Run(() => manager.ProcessWithCancellation(CancellationToken.None));
            var deadline = DateTime.UtcNow.AddSeconds(10);
            while (!run.IsCompleted && DateTime.UtcNow < deadline)
            {
                platform.FrameWindow.Frame();
                Thread.Sleep(5);
            }
            Assert.True(run.IsCompleted);
            return manager.Exception;
        }

        [Fact]
        public void A_node_starts_only_when_the_results_it_depends_on_are_set()
        {
            var failure = Run(m => m.Add<BuildLobby>().WithDependency("profile"), m => m.Add<LoadProfile>());

            Assert.Null(failure);
            Assert.Equal(new[] { "profile", "lobby for vip" }, Ran.ToArray());
        }

        [Fact]
        public void A_failing_node_stops_the_run_with_its_exception()
        {
            // Nothing sets "login", so BuildLobby never runs, and the run ends with the exception
            // FailingLogin throws.
            var failure = Run(m => m.Add<FailingLogin>(), m => m.Add<BuildLobby>().WithDependency("login"));

            Assert.Equal("login failed", failure.Message);
            Assert.Empty(Ran);
        }
    }
}
