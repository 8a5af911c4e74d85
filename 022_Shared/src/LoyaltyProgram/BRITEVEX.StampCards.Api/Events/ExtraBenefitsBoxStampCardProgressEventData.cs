/*
 * Immutable payload for stamp-card progress in an extra-benefits box: the scene container node,
 * the payment page type and a cancellation token, all set once in the constructor.
 */
using System.Threading;
using Evtero.Scene.V3;
using BRITEVEX.Payments.API.Model;

namespace BRITEVEX.StampCards.Api.Events
{
    public class ExtraBenefitsBoxStampCardProgressEventData
    {
        public readonly ContainerNode ContainerNode;
        public readonly PaymentPageType PaymentPageType;
        public readonly CancellationToken Token;

        public ExtraBenefitsBoxStampCardProgressEventData(
            ContainerNode containerNode,
            PaymentPageType paymentPageType,
            CancellationToken token)
        {
            ContainerNode = containerNode;
            PaymentPageType = paymentPageType;
            Token = token;
        }
    }
}
