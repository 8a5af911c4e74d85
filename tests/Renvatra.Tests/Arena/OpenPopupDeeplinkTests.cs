using System.Collections.Generic;
using System.Threading.Tasks;
using Autofac;
using BRITEVEX.Arena.Arena.Deeplink;
using BRITEVEX.Arena.Arena.Deeplink.Commands;
using BRITEVEX.AutofacExtensions.Factories;
using BRITEVEX.Payments.API.Contracts.Command;
using BRITEVEX.Payments.API.Model;
using BRITEVEX.Payments.API.Model.Result;
using BRITEVEX.Shared.Deeplinking;
using SYDENOR.Common.Controllers.Infra;
using Xunit;

namespace Renvatra.Tests.Arena
{
    // An "open popup" deep link is handed to the processor the deeplinking controller uses: its target picks the command.
    public class OpenPopupDeeplinkTests
    {
        private sealed class PaymentPage : IOpenPaymentPageCommand
        {
            public readonly List<(TransactionSourceType Source, PaymentPageTabs Tab)> Opened = new List<(TransactionSourceType, PaymentPageTabs)>();

            public Task<PaymentPageResult> Execute(IControllerBase controller, TransactionSourceType source, PaymentPageTabs startTab = PaymentPageTabs.Coins, string inAppId = "")
            {
                Opened.Add((source, startTab));
                return Task.FromResult(new PaymentPageResult());
            }
        }

        [Fact]
        public async Task A_BuyCoins_link_opens_the_coins_payment_page_from_the_deeplink_source()
        {
            var page = new PaymentPage();
            var builder = new ContainerBuilder();
            builder.RegisterInstance(page).As<IOpenPaymentPageCommand>();
            builder.RegisterType<OpenCoinsPaymentPageDeeplinkCommand>();
            builder.Register(c => new CommandFactory(c.Resolve<ILifetimeScope>())).As<ICommandFactory>();
            var processor = new OpenPopupDeeplinkProcessor(builder.Build().Resolve<ICommandFactory>());

            bool handled = await processor.ProcessOpenPopupDeeplink(
                new OpenPopupDeeplink(OpenPopupDeeplink.CoinsPaymentPage, new Dictionary<string, string>()), null);

            Assert.True(handled);
            Assert.Equal(new[] { (TransactionSourceType.Deeplink, PaymentPageTabs.Coins) }, page.Opened);
        }
    }
}
