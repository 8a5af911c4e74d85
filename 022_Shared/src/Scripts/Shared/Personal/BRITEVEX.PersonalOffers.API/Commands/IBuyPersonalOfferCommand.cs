/*
 * Asynchronously buys an offer view model from a controller, tags it with a source type, and
 * yields a PaymentFlowStatus.
 */
using SYDENOR.Common.Controllers.Infra;
using BRITEVEX.PersonalOffers.API.Model;
using System.Threading.Tasks;
using BRITEVEX.Payments.API.Model;

namespace BRITEVEX.PersonalOffers.API.Commands
{
    public interface IBuyPersonalOfferCommand
    {
        Task<PaymentFlowStatus> Execute(IControllerBase controller, PersonalOfferViewModel offerViewModel, TransactionSourceType transactionSourceType);
    }
}
