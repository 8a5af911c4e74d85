/*
 * Resolves requested album/card pairs into card models for an event-bus command reply.
 * ProcessCommand first collects the distinct album ids and fetches those albums through the album
 * service in one call, with the cache and full detail. It then builds one card response per
 * requested card against that album array, keeping the request order, and stores the list in
 * Result.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using EventBus;
using EventBus.Extensions.Commands;
using Evtero;
using SYDENOR.Common.View;
using BRITEVEX.SlotoCards.API.Commands.Params;
using BRITEVEX.SlotoCards.API.Model;
using BRITEVEX.SlotoCards.API.Service;

namespace BRITEVEX.Shared.Collectibles.Command
{
    public class CreateSlotoCardsCommand : EventBusCommand<CreateSlotoCardsParams>
    {
        public CreateSlotoCardsCommand(ResponseWithTopic responseWithTopic, IEventBusService busService,
            ICollectiblesAlbumService albumService, UIFactory uiFactory, Game game)
            : base(responseWithTopic, busService)
        {
            _albumService = albumService;
            _uiFactory = uiFactory;
            _game = game;
        }

        protected async override Task ProcessCommand(CreateSlotoCardsParams param)
        {
            // Distinct keeps the album request to one entry per album, so ten cards from two
            // albums ask for two albums only.
            var albumIds = param.Cards.Select(c => c.AlbumId)
                .Distinct()
                .ToArray();

            var albums = await _albumService.GetAlbumsWithCache(albumIds, SlotoCardModelFullness.Full);

            var cards = param.Cards
                .Select(c => CreateCard(c, albums))
                .ToList();

            Result = new CreateSlotoCardsResponse(cards);
        }

        /// <summary>
        /// Looks up the album and card for one request entry; albums must contain the entry's album
        /// id.
        /// </summary>
        private CreateSlotoCardsResponse.CardResponse CreateCard(CreateSlotoCardsParams.CardParam cardParam, AlbumModel[] albums)
        {
            // First throws if the fetched albums lack this id, which fails the whole command.
            var album = albums.First(a => a.Id == cardParam.AlbumId);

            var card = album.FindCard(cardParam.CardId);

            // The response repeats the requested ids next to whatever FindCard returned.
            return new CreateSlotoCardsResponse.CardResponse(cardParam.AlbumId, cardParam.CardId, card);
        }

        private readonly Game _game;
        private readonly ICollectiblesAlbumService _albumService;
        private readonly UIFactory _uiFactory;
    }
}
