/*
 * Schedules payment-service initialization on the platform's main-thread environment and returns
 * at once. The load step therefore does not wait for payments to finish initializing.
 */
using System.Threading.Tasks;
using InAppPurchases;
using Evtero;
using SYDENOR.Common.Utils.TaskIteration;
using SYDENOR.Common.Utils.TaskResultNode;
using BRITEVEX.Payments.API.Model;

namespace BRITEVEX.Arena.Load.Extenders
{
    using Game = Evtero.Game;
    public partial class InitializePaymentsExtender : TaskResultNodeBase
    {
        private readonly IPaymentService<PaymentExtra> _paymentService;
        private readonly Game _game;

        public InitializePaymentsExtender(IPaymentService<PaymentExtra> paymentService,
            Game game)
        {
            _paymentService = paymentService;
            _game = game;
        }

        /// <summary>
        /// Runs through MarshalAsync; because it returns void, nothing awaits its completion.
        /// </summary>
        private async void InitializePayments()
        {
            await _paymentService.Initialize();
        }

        public override Task Execute()
        {
            // MarshalAsync is not awaited, so the completed task below is returned before
            // initialization has finished.
            _game.Platform.MainThreadEnvironment.MarshalAsync(InitializePayments);

            return Task.CompletedTask;
        }
    }
}
