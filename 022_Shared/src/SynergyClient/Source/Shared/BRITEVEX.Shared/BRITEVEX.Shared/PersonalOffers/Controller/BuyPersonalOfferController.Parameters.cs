/*
 * Adds a Parameters-based constructor to the personal-offer purchase controller. It forwards every
 * service to the other constructor, then takes the offer from the Parameters object. Parameters is
 * an immutable pair of the offer and the buy-action source, set once in its constructor and read
 * through getter-only properties.
 */
using System;
using System.Linq;
using System.Threading;
using DynamicConfig;
using Evtero;
using SYDENOR.Common.Controllers.Infra;
using SYDENOR.Common.UI;
using BRITEVEX.Shared.Analytics;
using BRITEVEX.Shared.Analytics.EventStreaming;
using BRITEVEX.Shared.Analytics.EventStreaming.Events;
using BRITEVEX.Shared.API.Model.Lobby;
using BRITEVEX.Shared.Common.Model;
using BRITEVEX.Shared.Common.Views.Overlays;
using BRITEVEX.Shared.LuckySpin;
using BRITEVEX.Shared.LuckySpin.Controller;
using BRITEVEX.Shared.Logging;
using BRITEVEX.Shared.Payments.Controller;
using BRITEVEX.Shared.Payments.Service;
using BRITEVEX.Shared.PersonalOffers.Model;
using BRITEVEX.Shared.PersonalOffers.Service;
using BRITEVEX.Shared.PersonalOffers.View;
using BRITEVEX.Shared.Resources;
using BRITEVEX.Shared.TotalRewardsSocial;
using BRITEVEX.Shared.TotalRewardsSocial.Service;


namespace BRITEVEX.Shared.PersonalOffers.Controller
{
    public partial class BuyPersonalOfferController
    {
        /// <summary>
        /// The chained constructor runs first, so its setup finishes before PersonalOffer is
        /// assigned. parameters must be non-null, or the assignment below throws.
        /// </summary>
        public BuyPersonalOfferController(
            Parameters parameters,
            PaymentFlow paymentFlow,
            PaymentSystem paymentSystem,
            PaymentPopups paymentPopups,
            Game game,
            GameSession gameSession,
            UIFactory uiFactory,
            IOverlayFactory overlayFactory,
            RenvatraAnalytics analytics,
            PersonalOffersService personalOffersService,
            IAdx adx,
            TrsService trsService,
            TrsUiCustomizer trsUiCustomizer,
            CommandFactory commandFactory,
            IDynamicConfig dynamicConfig)
            : this(paymentFlow, paymentSystem, paymentPopups, game, gameSession, uiFactory, overlayFactory, analytics,
                personalOffersService, adx, trsService, trsUiCustomizer, commandFactory, dynamicConfig)
        {
            // Only the offer is copied here; BuyActionSource stays on Parameters, and this
            // constructor does not read it.
            PersonalOffer = parameters.PersonalOffer;
        }

        public class Parameters
        {
            /// <summary>
            /// Stores both values as given, without null checks.
            /// </summary>
            public Parameters(PersonalOffer personalOffer, BRITEVEX.Payments.API.Analytics.BuyActionSource buyActionSource)
            {
                PersonalOffer = personalOffer;
                BuyActionSource = buyActionSource;
            }

            public PersonalOffer PersonalOffer { get; }

            public BRITEVEX.Payments.API.Analytics.BuyActionSource BuyActionSource { get; }
        }
    }
}
