/*
 * Adds store-bonus and coin-animation nodes to a payment page and animates its get-more button
 * asynchronously.
 */
using System.Threading.Tasks;
using Evtero.Scene.V3;

namespace BRITEVEX.Shared.Payments.View
{
    public interface IPaymentPageStoreBonus
    {
        void AddStoreBonus(AbstractNode node);

        void AddCoinsAnim(AbstractNode node);

        Task AnimateGetMoreBtn();
    }
}
