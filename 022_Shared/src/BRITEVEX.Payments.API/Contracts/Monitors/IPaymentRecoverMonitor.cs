using System;
using System.Collections.Generic;
using BRITEVEX.Payments.API.Model;

namespace BRITEVEX.Payments.API.Contracts.Monitors
{
    /// <summary>
    /// Монитор, который мониторит о потерянных транзакциях
    /// </summary>
    public interface IPaymentRecoverMonitor
    {
        /// <summary>
        /// Добавления транзакции для мониторивания
        /// </summary>
        /// <param name="paymentRecoverInfo">информация транзакция</param>
        void Handle(PaymentRecoverInfo paymentRecoverInfo);

        /// <summary>
        /// Евент оповещение о потерянной транзакции
        /// </summary>
        event Action<PaymentRecoverInfo> PurchaseRecovered;

        /// <summary>
        /// все транзакции что монитор мониторит
        /// </summary>
        IReadOnlyCollection<PaymentRecoverInfo> PaymentRecoverInfos { get; }
    }
}
