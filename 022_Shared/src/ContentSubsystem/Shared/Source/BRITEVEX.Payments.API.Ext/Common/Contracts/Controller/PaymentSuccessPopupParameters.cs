/*
 * Immutable parameter object that carries a purchase's cost, reward amounts, multipliers and flags
 * together with the controller and view context to use. Every field is readonly and set once by
 * the constructor. Only the controller, view context and cost are required; every other value
 * defaults to zero or false, so a caller passes just what applies. The three computed flags are
 * true only when their count is strictly positive.
 */
using SYDENOR.Common.Controllers.Infra;
using SYDENOR.Common.UI;

namespace BRITEVEX.Payments.API.Contracts.Controller
{
    public class PaymentSuccessPopupParameters
    {
        public readonly IControllerBase Controller;
        public readonly IViewContext ViewContext;
        public readonly double Cost;
        public readonly bool NeedUpdateCoinsBalance;
        public readonly bool PurchaseWithGiftCard;
        public readonly bool PurchaseWithStamp;
        public readonly long SrPoints;

        public readonly double CoinsAmount;
        public readonly double SecondCurrencyAmount;
        public readonly long ExtraPicksPoints;
        public readonly long HintsOfferAmount;
        public readonly double BoostedMultiplier;
        public readonly double CoinsMultiplier;

        public readonly double ClubPoints;
        public readonly double SlotoBucks;
        public readonly int SpinsAmount;

        public readonly long DoorsExtraTickets;

        /// <summary>
        /// True only for a positive amount; zero or a negative amount both read as no hints offer.
        /// </summary>
        public bool HintsOffer => HintsOfferAmount > 0;

        public bool WithExtraPicks => ExtraPicksPoints > 0;
        public bool WithDoorsExtraTickets => DoorsExtraTickets > 0;

        /// <summary>
        /// Copies each argument into its matching readonly field unchanged and validates nothing,
        /// so a null controller or view context is stored as given.
        /// </summary>
        public PaymentSuccessPopupParameters(IControllerBase controller, IViewContext viewContext, double cost, bool needUpdateCoinsBalance = false,
            bool purchaseWithGiftCard = false, bool purchaseWithStamp = false, long srPoints = 0, double coinsAmount = 0, double secondCurrencyAmount = 0,
            long extraPicksPoints = 0, long hintsOfferAmount = 0,
            double boostedMultiplier = 0.0, double coinsMultiplier = 0.0, double clubPoints = 0.0, double slotoBucks = 0.0, int spinsAmount = 0, long doorsExtraTickets = 0)
        {
            Controller = controller;
            ViewContext = viewContext;
            Cost = cost;
            NeedUpdateCoinsBalance = needUpdateCoinsBalance;
            PurchaseWithGiftCard = purchaseWithGiftCard;
            PurchaseWithStamp = purchaseWithStamp;
            SrPoints = srPoints;
            CoinsAmount = coinsAmount;
            SecondCurrencyAmount = secondCurrencyAmount;
            ExtraPicksPoints = extraPicksPoints;
            HintsOfferAmount = hintsOfferAmount;
            BoostedMultiplier = boostedMultiplier;
            CoinsMultiplier = coinsMultiplier;
            ClubPoints = clubPoints;
            SlotoBucks = slotoBucks;
            SpinsAmount = spinsAmount;
            DoorsExtraTickets = doorsExtraTickets;
        }
    }
}
