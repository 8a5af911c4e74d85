using System;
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
        [Fact]
        public void The_lobby_load_shows_the_players_personal_offer_and_holds_the_days_promotion()
        {
            var now = DateTime.UtcNow;
            _host.Server.Clock = () => now;
            LoadTheLobby();
            var offers = _lobby.Resolve<PersonalOffersService>();

            Assert.True(RunThrough(() => offers.ActiveOffer != null), "no offer shown");
            Assert.Equal(GameServer.PersonalOfferId, offers.ActiveOffer.Offer.offerId);
            Assert.True(_session.Promotions.IsEnabled((GamePromotion)GameServer.DayPromotion(now)));
        }
    }
}
