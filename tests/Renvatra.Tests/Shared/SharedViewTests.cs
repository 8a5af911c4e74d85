/*
 * Tests two parts of the shared UI layer: a view context that queues modal popups so only one is
 * attached at a time, and presenters built through an Autofac scope whose child presenters
 * complete and dispose in a fixed order. The presenter tests share a log list that each disposal
 * appends to, so the expected order loader, session, feature shows that a child and the objects
 * registered in its scope are released before the parent.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Autofac;
using BRITEVEX.Viper;
using Evtero.Scene.V3;
using SYDENOR.Common;
using SYDENOR.Common.UI;
using Xunit;
using ViewContext = SYDENOR.Common.UI.ViewContext.ViewContext;

namespace Renvatra.Tests.Shared
{
    public class SharedViewTests
    {
        /// <summary>
        /// Records whether OnShow ran, so the test can see when the context actually displays a
        /// queued popup.
        /// </summary>
        private sealed class Popup : PopupV3<string>
        {
            public bool Shown;
            public Popup(global::Evtero.Game game) : base(new ContainerNode(game), null) { }
            public override void OnShow() { Shown = true; }
        }

        [Fact]
        public void A_second_modal_popup_waits_until_the_first_is_closed()
        {
            var game = new Renvatra.Tests.EvteroNodes.NodeTestGame().Game;
            var view = new ContainerNode(game);
            var context = new ViewContext(view, new NavigationStack(), "Lobby");
            var first = new Popup(game);
            var second = new Popup(game);

            var firstShown = context.ShowModal(first, CancellationToken.None);
            // Requested while the first popup is still open; the context keeps it waiting instead
            // of attaching it.
            var secondShown = context.ShowModal(second, CancellationToken.None);

            Assert.True(first.Shown);
            Assert.False(second.Shown);
            Assert.Single(view.Children);
            // A null parent shows the waiting popup has not been added to the view yet.
            Assert.Null(second.Parent);

            first.DoClose("collect");

            // Closing with "collect" completes the first ShowModal task, whose result carries the
            // value passed to DoClose.
            Assert.Equal("collect", firstShown.Result.Result);
            // the lock is handed on through the task scheduler: wait for it up to a bound
            Assert.True(SpinWait.SpinUntil(() => second.Shown, 5000));
            Assert.Single(view.Children);
            Assert.NotNull(second.Parent);

            // Cancel closes the popup without a value; the test expects the task to finish, its
            // result to report not completed, and the view to be left with no children.
            second.Cancel();

            Assert.True(secondShown.Wait(5000));
            Assert.False(secondShown.Result.IsCompleted);
            Assert.Empty(view.Children);
        }

        private sealed class Session : IDisposable
        {
            public readonly List<string> Log;
            public Session(List<string> log) { Log = log; }
            public void Dispose() { Log.Add("session disposed"); }
        }

        /// <summary>
        /// Child presenter that holds a Session resolved from its own scope and logs its disposal;
        /// Finish hands the result to Complete.
        /// </summary>
        private sealed class Loader : PresenterBase<bool>
        {
            private readonly Session _session;
            public readonly string Source;
            public Loader(string source, Session session) { Source = source; _session = session; }
            public void Finish(bool loaded) { Complete(loaded); }
            protected override Task OnInitialize() { return Task.CompletedTask; }
            protected override void OnDispose() { _session.Log.Add("loader disposed"); }
        }

        private sealed class Feature : PresenterBase<bool>
        {
            private readonly List<string> _log;
            public Loader Loader;
            /// <summary>
            /// The constructor writes itself into the shared one-slot array so the test can reach
            /// the instance the builder created.
            /// </summary>
            public Feature(List<string> log, Feature[] built) { _log = log; built[0] = this; }

            protected override Task OnInitialize()
            {
                // The child gets the string "lobby" and a scope that registers Session, so its
                // Session belongs to the child's scope and is disposed with it, as the log order
                // shows.
                Loader = AddChild<Loader, string>("lobby", b => b.RegisterType<Session>());
                // The feature completes with the child's result only when the child's task ran to
                // completion; ExecuteSynchronously lets Finish complete the feature before
                // returning, which the test checks right after calling it.
                Loader.ObserveWithResult().ContinueWith(t => Complete(t.Result), TaskContinuationOptions.OnlyOnRanToCompletion | TaskContinuationOptions.ExecuteSynchronously);
                return Task.CompletedTask;
            }

            protected override void OnDispose() { _log.Add("feature disposed"); }
        }

        private static PresentationRoot BuildFeature(ILifetimeScope scope, List<string> log, out Feature feature)
        {
            // The log and the array are registered as instances so Autofac can pass them to
            // Feature's constructor.
            var built = new Feature[1];
            var root = new PresentationBuilder(scope, TaskScheduler.Default)
                .SetConfiguration(b => { b.RegisterInstance(log); b.RegisterInstance(built); })
                .Build<Feature>();
            // Read after Build, by which point the Feature constructor has filled the slot and
            // OnInitialize has created the child.
            feature = built[0];
            return root;
        }

        [Fact]
        public void A_child_presenters_result_completes_its_feature_and_both_are_released_with_their_scopes()
        {
            var log = new List<string>();
            using (var container = new ContainerBuilder().Build())
            {
                var root = BuildFeature(container, log, out var feature);
                Assert.Equal("lobby", feature.Loader.Source);
                Assert.False(root.Observe().IsCompleted);

                feature.Loader.Finish(true);

                Assert.True(root.Observe().IsCompleted);
                Assert.True(feature.ObserveWithResult().Result);
                // Completing the feature disposes the child first, then the child's Session, then
                // the feature itself.
                Assert.Equal(new[] { "loader disposed", "session disposed", "feature disposed" }, log);
            }
        }

        [Fact]
        public void Disposing_a_running_feature_releases_its_child_first_and_cancels_its_observers()
        {
            var log = new List<string>();
            using (var container = new ContainerBuilder().Build())
            {
                var root = BuildFeature(container, log, out var feature);

                // Disposing before any result leaves both the root's and the child's observe tasks
                // canceled, with the same disposal order as a normal finish.
                root.Dispose();

                Assert.True(root.Observe().IsCanceled);
                Assert.True(feature.Loader.Observe().IsCanceled);
                Assert.Equal(new[] { "loader disposed", "session disposed", "feature disposed" }, log);
            }
        }
    }
}
