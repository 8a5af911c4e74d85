using Autofac;
using BRITEVEX.Shared.API.Model.Lobby.Promotions;
using BRITEVEX.Shared.PersonalOffers.Service;
using Renvatra.Stubs.Server;
using Xunit;

namespace Renvatra.Tests.Store
{
    // The lobby's load gives the player its personal offer (shown once, on its login) and the day's promotions.
    [Collection("Android device")]
    public class OfferTests : LobbyShell
    {
        [Fact(Skip = "the lobby's load does not complete against stubs/Server yet (the session gets no user info)")]
        public void The_lobby_load_shows_the_players_personal_offer_and_holds_the_days_promotion()
        {
            LoadTheLobby(untilLoaded: true);
            var offers = _lobby.Resolve<PersonalOffersService>();

            Assert.True(RunUntil(() => offers.ActiveOffer != null), "no offer shown");
            Assert.Equal(GameServer.PersonalOfferId, offers.ActiveOffer.Offer.offerId);
            Assert.True(_session.Promotions.IsEnabled(GamePromotion.MultiplyXp));
        }
    }
}
