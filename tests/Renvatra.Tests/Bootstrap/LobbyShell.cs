using System;
using System.Collections.Generic;
using System.Reflection;
using System.Threading.Tasks;
using Autofac;
using Autofac.Core;
using BRITEVEX.Arena;
using BRITEVEX.Shared.Common.Model;
using BRITEVEX.Shared.Payments.Model;
using BRITEVEX.Shared.Payments.Service;
using Com.Android.Vending.Billing;
using RemoteResources;
using Xunit;

namespace Renvatra.Tests.Bootstrap
{
    // The app shell with a guest's lobby loaded against stubs/Server: the lobby's classes as the "Authenticated" scope
    // gives them, called as the lobby's controllers call them, the app's main thread run until each call ends.
    public abstract class LobbyShell : AppShell
    {
        protected ILifetimeScope _lobby;
        protected GameSession _session;

        protected string UserId => _session.Session.UserId;

        // A guest logged in and the lobby loaded: the load runs until its job builds the top panel, which has no art here
        // (the session has taken the server's state by then), and the remote resources it ran have taken the machines.
        protected void LoadTheLobby()
        {
            // the splash the load shows first: a blank scene object, as its scenes would make it
            typeof(SpinnerSplash).GetField("_splash", BindingFlags.NonPublic | BindingFlags.Instance)
                .SetValue(_game.Navigator.Splash, new global::Evtero.Scene.SceneObject(_game));
            var container = BuildContainer();
            _lobby = RunUntilTheLobbyLoads(container, out _);
            _session = _lobby.Resolve<GameSession>();
            var end = Record.Exception(() => RunUntil(() => false));
            Assert.True(IsTheLobbyWithoutArt(end), end?.ToString());
            container.ResolveNamed<ThreadWithContext>("RemoteResourceManagerSync").Send(() => { });
        }

        private static bool IsTheLobbyWithoutArt(Exception e) => e is DependencyResolutionException && e.GetBaseException() is NullReferenceException;

        protected T Run<T>(Func<Task<T>> call)
        {
            var task = call();
            Assert.True(RunThrough(() => task.IsCompleted), "the call did not end in time");
            return task.GetAwaiter().GetResult();
        }

        // Runs the app's main thread until the condition holds.
        protected bool RunThrough(Func<bool> condition)
        {
            var until = DateTime.UtcNow.AddSeconds(60);
            while (!condition() && DateTime.UtcNow < until)
            {
                try
                {
                    RunUntil(condition);
                }
                catch (Exception e) when (IsTheLobbyWithoutArt(e))
                {
                }
            }
            return condition();
        }

        protected void Run(Func<Task> call)
        {
            Run(async () => { await call(); return 0; });
        }

        // The option picked of a store page bought as the page's buy controller buys it (PaymentSystem's page and transaction,
        // PaymentFlow with Google Play's purchase and the server's verification).
        protected PaymentFlowResult Buy<T>(PaymentPageType pageType, PaymentType paymentType, TransactionSourceType source,
            Func<List<Option<T>>, Option<T>> pick, out Option<T> option)
        {
            var system = _lobby.Resolve<PaymentSystem>();
            var page = Run(() => system.GetPaymentPage<T>(pageType, new KeyValuePair<string, string>[0]));
            var picked = option = pick(page.options);
            PlayStore.AddProduct(picked.mobileProductName, "inapp", "$" + picked.cost, pageType.ToString());
            return Run(() => _lobby.Resolve<PaymentFlow>().Buy(paymentType, picked.mobileProductName, picked.cost,
                () => system.CreateTransaction(paymentType, picked.mobileProductName, picked.cost, page.pageId, picked.optionId, source)));
        }
    }
}
