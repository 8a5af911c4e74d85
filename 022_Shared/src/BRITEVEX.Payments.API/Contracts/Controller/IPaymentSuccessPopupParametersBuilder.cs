/*
 * Fluent builder that collects the values shown in a purchase-success popup and produces
 * PaymentSuccessPopupParameters. IPaymentPopups methods such as ShowSuccessPopupWithoutMainBenefit
 * and ShowSuccessCoinsAndSecondCurrencyPopup take those parameters. Each With method returns the
 * builder so calls can chain, and Build ends the chain.
 */
using SYDENOR.Common.Controllers.Infra;
using SYDENOR.Common.UI;

namespace BRITEVEX.Payments.API.Contracts.Controller
{
    /// <summary>
    /// Паттерн строителя для PaymentSuccessPopupParameters
    /// </summary>
    public interface IPaymentSuccessPopupParametersBuilder
    {
        IPaymentSuccessPopupParametersBuilder WithController(IControllerBase controller);
        IPaymentSuccessPopupParametersBuilder WithViewContext(IViewContext viewContext);
        IPaymentSuccessPopupParametersBuilder WithCost(double cost);
        IPaymentSuccessPopupParametersBuilder WithNeedUpdateCoinsBalance(bool needUpdateCoinsBalance);
        IPaymentSuccessPopupParametersBuilder WithPurchaseWithGiftCard(bool purchaseWithGiftCard);
        IPaymentSuccessPopupParametersBuilder WithPurchaseWithStamp(bool purchaseWithStamp);
        /// <summary>
        /// Point and count values (SR points, extra picks, hints, doors tickets) are typed long,
        /// while money and currency amounts are double and spins are int. Callers pass whole
        /// numbers where a long is expected.
        /// </summary>
        IPaymentSuccessPopupParametersBuilder WithSrPoints(long srPoints);
        IPaymentSuccessPopupParametersBuilder WithCoinsAmount(double amount);
        IPaymentSuccessPopupParametersBuilder WithSecondCurrencyAmount(double amount);
        IPaymentSuccessPopupParametersBuilder WithExtraPicksPoints(long extraPicksPoints);
        IPaymentSuccessPopupParametersBuilder WithHintsOfferAmount(long hintsOfferAmount);
        IPaymentSuccessPopupParametersBuilder WithBoostedMultiplier(double boostedMultiplier);
        IPaymentSuccessPopupParametersBuilder WithCoinsMultiplier(double coinsMultiplier);
        IPaymentSuccessPopupParametersBuilder WithClubPoints(double clubPoints);
        IPaymentSuccessPopupParametersBuilder WithSlotoBucks(double slotoBucks);
        IPaymentSuccessPopupParametersBuilder WithSpinsAmount(int spinsAmount);
        IPaymentSuccessPopupParametersBuilder WithDoorsExtraTickets(long doorsExtraTickets);
        /// <summary>
        /// Build is the only member that returns the parameters object. Nothing in this contract
        /// states which With calls must come first or what unset fields hold.
        /// </summary>
        PaymentSuccessPopupParameters Build();
    }
}
