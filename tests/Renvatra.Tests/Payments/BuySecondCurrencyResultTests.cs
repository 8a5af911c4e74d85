/*
 * Runs BuySecondCurrencyResultCommand with recording proxies in place of the popups and the
 * balance service, and a started lobby controller as its context. It then checks which calls were
 * made, in what order, and with what arguments.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using BRITEVEX.Payments.API.Contracts.View;
using BRITEVEX.Payments.API.Model.Result;
using BRITEVEX.SecondCurrency.API;
using BRITEVEX.SecondCurrency.API.Enum;
using BRITEVEX.Shared.Payments.Command;
using Evtero.Scene.V3;
using SYDENOR.Common.Controllers;
using SYDENOR.Common.Controllers.Infra;
using Xunit;

namespace Renvatra.Tests.Payments
{
    // A paid gems purchase: the command shows the success popup with the amount bought, then refreshes the gems balance.
    public class BuySecondCurrencyResultTests
    {
        /// <summary>
        /// A DispatchProxy that logs each call's method name and arguments; methods returning Task
        /// get a completed task, and any other return type gets null.
        /// </summary>
        public class Calls : DispatchProxy
        {
            public List<(string Name, object[] Args)> Log;

            protected override object Invoke(MethodInfo method, object[] args)
            {
                Log.Add((method.Name, args));
                return method.ReturnType == typeof(Task) ? Task.CompletedTask : null;
            }

            public static T Recorder<T>(List<(string, object[])> log)
            {
                // DispatchProxy creates the instance itself, so the log is set afterwards; both
                // recorders share one list, which keeps the order of calls across the two
                // services.
                var proxy = Create<T, Calls>();
                ((Calls)(object)proxy).Log = log;
                return proxy;
            }
        }

        private sealed class Lobby : ControllerBase
        {
            protected override void OnInitialize() { }
            protected override void OnStart() { }
            protected override void OnStop() { }
            protected override void OnDispose() { }
        }

        [Fact]
        public async Task A_paid_purchase_shows_its_gems_then_refreshes_the_balance_as_bought()
        {
            var log = new List<(string Name, object[] Args)>();
            var command = new BuySecondCurrencyResultCommand(
                Calls.Recorder<IPaymentPopups>(log), Calls.Recorder<ISecondCurrencyBalanceService>(log));
            // The lobby gets a view context over an empty container and is started before the
            // command runs.
            var lobby = new ControllerBuilder<Lobby>(new Lobby())
                .WithContext(new SYDENOR.Common.UI.ViewContext.ViewContext(new ContainerNode(null), new SYDENOR.Common.NavigationStack()))
                .Build();
            lobby.Start();

            bool done = await command.Execute(lobby, new BuySecondCurrencyResult { IsSuccess = true, PurchasedAmount = 50, Cost = 4.99 });

            Assert.True(done);
            Assert.Equal(new[] { "ShowSuccessSecondCurrencyPopup", "RefreshBalance" }, log.Select(c => c.Name));
            // Boxed values compare by Equals, so this passes only if the amount reaches the popup
            // as the double 50.
            Assert.Equal(50.0, log[0].Args[1]);
            Assert.Equal(BalanceUpdateType.SecondCurrencyBoughtClient, log[1].Args[0]);
        }
    }
}
