/*
 * Collects the settings for a payment-success popup through chained setters and turns them into
 * one PaymentSuccessPopupParameters in Build. Each setter stores one value and returns the same
 * builder, so calls can come in any order and only the needed ones are made. Values never set keep
 * their defaults (null, false or zero), and nothing is reset after Build, so a reused builder
 * carries earlier values into later builds.
 */
using SYDENOR.Common.Controllers.Infra;
using SYDENOR.Common.UI;
using BRITEVEX.Payments.API.Contracts.Controller;

namespace BRITEVEX.Shared.Payments.Controller
{
    public class PaymentSuccessPopupParametersBuilder : IPaymentSuccessPopupParametersBuilder
    {
        /// <summary>
        /// Every field holds the last value given to its setter; nothing is checked or converted on
        /// the way in.
        /// </summary>
        private IControllerBase _controller;
        private IViewContext _viewContext;
        private double _cost;
        private bool _needUpdateCoinsBalance;
        private bool _purchaseWithGiftCard;
        private bool _purchaseWithStamp;
        private long _srPoints;
        private double _coinsAmount;
        private double _secondCurrencyAmount;
        private long _extraPicksPoints;
        private long _hintsOfferAmount;
        private double _boostedMultiplier;
        private double _coinsMultiplier;
        private double _clubPoints;
        private double _slotoBucks;
        private int _spinsAmount;
        private long _doorsExtraTickets;

        /// <summary>
        /// Each With method overwrites its field; calling one twice keeps the second value.
        /// </summary>
        public IPaymentSuccessPopupParametersBuilder WithController(IControllerBase controller)
        {
            _controller = controller;
            return this;
        }

        public IPaymentSuccessPopupParametersBuilder WithViewContext(IViewContext viewContext)
        {
            _viewContext = viewContext;
            return this;
        }

        /// <summary>
        /// Cost, like the other amounts, is stored as given, so a negative or zero value passes
        /// straight to Build.
        /// </summary>
        public IPaymentSuccessPopupParametersBuilder WithCost(double cost)
        {
            _cost = cost;
            return this;
        }

        /// <summary>
        /// A flag left unset stays false in the built parameters.
        /// </summary>
        public IPaymentSuccessPopupParametersBuilder WithNeedUpdateCoinsBalance(bool needUpdateCoinsBalance)
        {
            _needUpdateCoinsBalance = needUpdateCoinsBalance;
            return this;
        }

        public IPaymentSuccessPopupParametersBuilder WithPurchaseWithGiftCard(bool purchaseWithGiftCard)
        {
            _purchaseWithGiftCard = purchaseWithGiftCard;
            return this;
        }

        public IPaymentSuccessPopupParametersBuilder WithPurchaseWithStamp(bool purchaseWithStamp)
        {
            _purchaseWithStamp = purchaseWithStamp;
            return this;
        }

        /// <summary>
        /// Whole-number counts use long or int, while amounts and multipliers use double; the type
        /// of each setter matches the constructor argument it feeds.
        /// </summary>
        public IPaymentSuccessPopupParametersBuilder WithSrPoints(long srPoints)
        {
            _srPoints = srPoints;
            return this;
        }

        public IPaymentSuccessPopupParametersBuilder WithCoinsAmount(double amount)
        {
            _coinsAmount = amount;
            return this;
        }

        public IPaymentSuccessPopupParametersBuilder WithSecondCurrencyAmount(double amount)
        {
            _secondCurrencyAmount = amount;
            return this;
        }

        public IPaymentSuccessPopupParametersBuilder WithExtraPicksPoints(long extraPicksPoints)
        {
            _extraPicksPoints = extraPicksPoints;
            return this;
        }

        public IPaymentSuccessPopupParametersBuilder WithHintsOfferAmount(long hintsOfferAmount)
        {
            _hintsOfferAmount = hintsOfferAmount;
            return this;
        }

        /// <summary>
        /// Both multiplier setters default to zero, not one, when never called.
        /// </summary>
        public IPaymentSuccessPopupParametersBuilder WithBoostedMultiplier(double boostedMultiplier)
        {
            _boostedMultiplier = boostedMultiplier;
            return this;
        }

        public IPaymentSuccessPopupParametersBuilder WithCoinsMultiplier(double coinsMultiplier)
        {
            _coinsMultiplier = coinsMultiplier;
            return this;
        }

        public IPaymentSuccessPopupParametersBuilder WithClubPoints(double clubPoints)
        {
            _clubPoints = clubPoints;
            return this;
        }

        public IPaymentSuccessPopupParametersBuilder WithSlotoBucks(double slotoBucks)
        {
            _slotoBucks = slotoBucks;
            return this;
        }

        /// <summary>
        /// The spin count is the only int value; a larger number has to fit into int before this
        /// call.
        /// </summary>
        public IPaymentSuccessPopupParametersBuilder WithSpinsAmount(int spinsAmount)
        {
            _spinsAmount = spinsAmount;
            return this;
        }

        public IPaymentSuccessPopupParametersBuilder WithDoorsExtraTickets(long doorsExtraTickets)
        {
            _doorsExtraTickets = doorsExtraTickets;
            return this;
        }

        /// <summary>
        /// Can be called with no setters at all, giving a null controller and view context and
        /// all-zero values.
        /// </summary>
        public PaymentSuccessPopupParameters Build()
        {
            // Arguments are passed by position, so their order has to match the
            // PaymentSuccessPopupParameters constructor; swapping two values of the same type
            // would compile without error.
            var parameters = new PaymentSuccessPopupParameters(
                _controller,
                _viewContext,
                _cost,
                _needUpdateCoinsBalance,
                _purchaseWithGiftCard,
                _purchaseWithStamp,
                _srPoints,
                _coinsAmount,
                _secondCurrencyAmount,
                _extraPicksPoints,
                _hintsOfferAmount,
                _boostedMultiplier,
                _coinsMultiplier,
                _clubPoints,
                _slotoBucks,
                _spinsAmount,
                _doorsExtraTickets
                );
            return parameters;
        }
    }
}
