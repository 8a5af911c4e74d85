/*
 * Partial of the personal offer purchase popup that drives its reward indications: club points,
 * cards with a star rating and raffle tickets. Each indication is looked up by id in the popup
 * scene on every access, and its look is switched by posting state machine events; a missing
 * indication or text node is skipped silently.
 */
using Evtero;
using Evtero.Ext;
using Evtero.Scene;
using BRITEVEX.Shared.Raffles.UI;
using BRITEVEX.SlotoCards.API.Model;
using OfferTexts = BRITEVEX.TextResources.AppResources;

namespace BRITEVEX.Shared.PersonalOffers.View
{
    public partial class BuyPersonalOfferPopup : IRaffleTicketsRewardIndication
    {
        /// <summary>
        /// The index is rareness minus one: rareness 3 posts ShowThreeSmallStars, and only rareness
        /// 1 to 5 maps to a state.
        /// </summary>
        private static readonly string[] StarStates =
            { "ShowOneSmallStar", "ShowTwoSmallStars", "ShowThreeSmallStars", "ShowFourSmallStars", "ShowFiveSmallStars" };

        /// <summary>
        /// Looked up on each read rather than cached, so the result follows the current scene
        /// content.
        /// </summary>
        private SceneObject SlotoClubIndication => _sceneObject.FindById<SceneObject>("SlotoClubIndication");
        private SceneObject SlotoCardsIndication => _sceneObject.FindById<SceneObject>("SlotoCardsIndication");
        private SceneObject RafflesTickets => _sceneObject.FindById<SceneObject>("RafflesTickets");

        public void ShowManiaPointIndication()
        {
            SlotoClubIndication?.PostStateMachineEvent("ShowIndication");
        }

        public void HideManiaPointIndication()
        {
            SlotoClubIndication?.PostStateMachineEvent("default");
        }

        public void ShowManiaPointValue(double value)
        {
            var indication = SlotoClubIndication;
            if (indication == null)
                return;

            // Shows the value as a comma-separated number with a plus sign in front.
            SetText(indication, "ClubPointsAmountTxt", "+" + value.ToCommaSeparatedString());
            SetText(indication, "ClubPointsTxt", OfferTexts.ClubPointsTextForClub);
        }

        public void ShowSlotoCards(PersonalOfferBannerInfoModel bannerModel)
        {
            var indication = SlotoCardsIndication;
            if (indication == null)
                return;

            indication.PostStateMachineEvent("ShowSlotoCardsElement");
            var stars = indication.FindById<SceneObject>("stars");
            // A rareness out of range, such as 0 or above 5, leaves the stars untouched while the
            // texts still update.
            if (stars != null && bannerModel.Rareness > 0 && bannerModel.Rareness <= StarStates.Length)
            {
                stars.PostStateMachineEvent(StarStates[bannerModel.Rareness - 1]);
            }

            SetText(indication, "TxtLine1", string.Format(OfferTexts.GetNumber, bannerModel.TotalCount));
            SetText(indication, "TxtLine2", string.Format(OfferTexts.MinNumberOf, bannerModel.Count));
        }

        public void SetRaffleTicketsReward(int silverTicketAmount, int goldenTicketAmount)
        {
            var tickets = RafflesTickets;
            if (tickets == null)
                return;

            // The silver text is written when either amount is positive, so a golden-only reward
            // sets the silver text to 0 using the singular form.
            if (silverTicketAmount > 0 || goldenTicketAmount > 0)
            {
                SetText(tickets, "SilverTicketsAmountTxt", string.Format(silverTicketAmount > 1
                    ? OfferTexts.RaffleTicketsSilverPersonalOfferPlural
                    : OfferTexts.RaffleTicketsSilverPersonalOfferSingular, silverTicketAmount));
            }

            // State choice: any golden tickets show SilverGold, silver alone shows Silver, and
            // none turns the tickets off; for example, 2 silver and 0 golden post Silver.
            if (goldenTicketAmount > 0)
            {
                SetText(tickets, "GoldenTicketsAmountTxt", string.Format(goldenTicketAmount > 1
                    ? OfferTexts.RaffleTicketsGoldenPersonalOfferPlural
                    : OfferTexts.RaffleTicketsGoldenPersonalOfferSingular, goldenTicketAmount));
                tickets.PostStateMachineEvent("SilverGold");
            }
            else if (silverTicketAmount > 0)
            {
                tickets.PostStateMachineEvent("Silver");
            }
            else
            {
                tickets.PostStateMachineEvent("off");
            }
        }

        public void HideRaffleTicketsIndication()
        {
            RafflesTickets?.PostStateMachineEvent("off");
        }

        /// <summary>
        /// Missing text nodes are ignored, so a scene without a given label only skips that text.
        /// </summary>
        private static void SetText(SceneObject parent, string id, string text)
        {
            var textObject = parent.FindById<TextSceneObject>(id);
            if (textObject != null)
                textObject.Text = text;
        }
    }
}
