/*
 * Covers two steps of deep link handling: OpenPopupDeeplinkProcessor taking the command for a
 * popup target from a command factory over an Autofac container, and DeeplinkingService handing
 * queued links to a callback in standalone mode. The PaymentPage fake records the source and tab
 * of every payment page it is asked to open and returns an empty result.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Autofac;
using BRITEVEX.Arena.Arena.Deeplink;
using BRITEVEX.Arena.Arena.Deeplink.Commands;
using BRITEVEX.AutofacExtensions.Factories;
using BRITEVEX.Payments.API.Contracts.Command;
using BRITEVEX.Payments.API.Model;
using BRITEVEX.Payments.API.Model.Result;
using BRITEVEX.Shared;
using BRITEVEX.Shared.Common.Model;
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
            /// <summary>
            /// Kept in call order and compared whole, so an extra or missing open fails the test.
            /// </summary>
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
            // The factory is built on the container's own lifetime scope, so it can resolve
            // OpenCoinsPaymentPageDeeplinkCommand and, through it, the recording page.
            builder.Register(c => new CommandFactory(c.Resolve<ILifetimeScope>())).As<ICommandFactory>();
            var processor = new OpenPopupDeeplinkProcessor(builder.Build().Resolve<ICommandFactory>());

            // The controller argument is null and the fake ignores it; the empty dictionary gives
            // the link no extra parameters.
            bool handled = await processor.ProcessOpenPopupDeeplink(
                new OpenPopupDeeplink(OpenPopupDeeplink.CoinsPaymentPage, new Dictionary<string, string>()), null);

            // true marks the link as handled; the page was opened once, from the Deeplink source
            // on the Coins tab.
            Assert.True(handled);
            Assert.Equal(new[] { (TransactionSourceType.Deeplink, PaymentPageTabs.Coins) }, page.Opened);
        }

        [Fact]
        public async Task In_standalone_mode_a_handled_link_leaves_the_queue_and_the_next_is_handled_on_the_next_call()
        {
            var service = new DeeplinkingService(new RootEventAggregator());
            service.AppendLink("renvatra://open?coupon_token=first");
            service.AppendLink("renvatra://open?coupon_token=second");
            var handled = new List<string>();

            // Two calls for two queued links: each call is expected to hand over one link and drop
            // it once the handler returns true.
            for (int i = 0; i < 2; i++)
            {
                await service.ProcessLinks(link =>
                {
                    // Each appended string comes back as a CouponDeeplink whose CouponToken is the
                    // coupon_token query value.
                    handled.Add(((CouponDeeplink)link).CouponToken);
                    return Task.FromResult(true);
                }, LoginMode.Standalone);
            }

            // The order is checked too: links are handled in the order they were appended.
            Assert.Equal(new[] { "first", "second" }, handled);
        }
    }
}
