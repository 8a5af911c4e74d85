/*
 * Declares the buy-offer popup view contract. It raises click and ended events, is initialized
 * asynchronously with an offer model, two cross-out flags and button text, and can take a new
 * offer later. It also toggles mania point, extra pick, raffle ticket and loyalty indications,
 * exposes a container for extra benefits and is disposable.
 */
using System.Threading.Tasks;
using BRITEVEX.PersonalOffers.API.Model;
using BRITEVEX.Shared.Raffles.UI;
using BRITEVEX.SlotoCards.API.Model;
using BRITEVEX.Trs.API.Model.Loyalty;
using SM.UI.Raffles;

namespace BRITEVEX.Shared.PersonalOffersCommon.View
{
    public interface IBuyPersonalOfferPopup : IRaffleTicketsRewardIndication, System.IDisposable
    {
        event System.Action BuyPersonalOfferClicked;
        event System.Action PersonalOfferEnded;

        void ShowSlotoCards(PersonalOfferBannerInfoModel bannerModel);
        void EnableLuckySpin();
        Task Initialize(IPersonalOfferModel po, bool isCrossOutDiscountEnabled, bool isCrossOutQuantityEnabled, string buttonText);
        void UpdatePersonalOffer(IPersonalOfferModel po);

        void ShowManiaPointIndication();
        void SetExtraPicksAmount(int amount);
        void HideManiaPointIndication();
        void ShowManiaPointValue(double value);

        void HideRaffleTicketsIndication();
        void ApplyTotalRewardsSocialView(LoyaltyStatus status, double statusPoints);

        Evtero.Scene.V3.ContainerNode ExtraBenefitsContainer { get; }
    }
}
