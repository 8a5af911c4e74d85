/*
 * Shows on the payment page popup the club points that the selected payment option would earn. The
 * popup, the options and the exchange table are public fields that must be assigned before the
 * controller starts. On start it subscribes to selection changes and refreshes once; on stop it
 * unsubscribes.
 */
using System.Collections.Generic;
using System.Globalization;
using SYDENOR.Common.Controllers.Infra;
using SYDENOR.Common.View;
using BRITEVEX.Payments.API.Model;
using BRITEVEX.Shared.Payments.View.V3;

namespace BRITEVEX.Shared.SlotoClub.Controller
{
    using UIFactory = SYDENOR.Common.View.UIFactory;
    public class SlotoClubPaymentPageController : SYDENOR.Common.Controllers.Infra.UIControllerBase
    {
        public PaymentPagePopup PaymentPagePopup;

        public Option<BonusData>[] PaymentPageOptions;

        public Dictionary<string, double> ManiaPointExchangeRate;

        public SlotoClubPaymentPageController(UIFactory uiFactory, IOverlayFactory overlayFactory) : base(uiFactory, overlayFactory)
        {
        }
   
        protected override void OnInitialize()
        {
        }

        protected override void OnStart()
        {
            PaymentPagePopup.SelectedOptionChanged += ShowClubPointsForSelectedOption;
            ShowClubPointsForSelectedOption();
        }

        protected override void OnStop()
        {
            PaymentPagePopup.SelectedOptionChanged -= ShowClubPointsForSelectedOption;
        }

        protected override void OnDispose()
        {
        }

        /// <summary>
        /// Looks up the selected option's cost in the exchange table, formatted with two decimals
        /// in the invariant culture, so 4.99 gives the key "4.99" and 10 gives "10.00". A missing
        /// key shows 0 points. SelectedIndex must be a valid index into PaymentPageOptions.
        /// </summary>
        private void ShowClubPointsForSelectedOption()
        {
            string rate = PaymentPageOptions[PaymentPagePopup.SelectedIndex].cost.ToString("F2", CultureInfo.InvariantCulture);
            double mania;

            if (!ManiaPointExchangeRate.TryGetValue(rate, out mania))
            {
                mania = 0;
            }

            PaymentPagePopup.SetSlotoClubPoints(mania);
        }
    }
}
