/*
 * Answers an event-bus request for package details by asking the collectibles service about a
 * batch of package ids and reshaping the reply into transport DTOs. Execute takes every requested
 * package id in order, makes a single GetPackagesInfo call, and maps each returned info entry to a
 * SlotoCardInfoDto. Package ids become strings, and each card type's type value becomes a string
 * through the injected CardTypeConverter, while rareness and count are copied as they are. The
 * cancellation source passed in is not read.
 */
using System.Threading;
using System.Threading.Tasks;
using System.Linq;
using BRITEVEX.EventBusExtensions.RequestCommands;
using BRITEVEX.Shared.Contracts;
using BRITEVEX.SlotoCards.API.Service;
using BRITEVEX.SlotoCards.API.Util;

namespace BRITEVEX.Shared.Collectibles.Command
{
    using ICollectiblesService = BRITEVEX.SlotoCards.API.Service.ICollectiblesService;

    public class GetSlotoCardsPackageInfoCommand : IEventBusRequestCommand<SlotoCardsPackagesDto, SlotoCardsPackagesInfoDto>
    {
        public GetSlotoCardsPackageInfoCommand(ICollectiblesService collectiblesService, CardTypeConverter cardTypeConverter)
        {
            _collectiblesService = collectiblesService;
            _cardTypeConverter = cardTypeConverter;
        }

        public async Task<SlotoCardsPackagesInfoDto> Execute(SlotoCardsPackagesDto data, CancellationTokenSource cts)
        {
            // Only the package ids are sent to the service; other fields of the request packages
            // play no part.
            var packageIds = data.Packages
                .Select(p => p.PackageId)
                .ToArray();

            var packagesInfo = await _collectiblesService.GetPackagesInfo(packageIds);

            // Output follows packagesInfo.Info, not the request, so its entries and their order
            // depend on what the service returns.
            var slotoCardInfoDto = packagesInfo.Info.Select(info => new SlotoCardInfoDto
            {
                PackageId = info.PackageId.ToString(),
                Rareness = info.Rareness,
                Count = info.Count,
                CardTypes = info.CardTypes.Select(card => new CardType
                {
                    Type = _cardTypeConverter.ConvertToString(card.Type),
                    Rareness = card.Rareness
                }).ToArray()
            }).ToArray();

            return new SlotoCardsPackagesInfoDto
            {
                SlotoCardsInfo = slotoCardInfoDto
            };
        }

        private readonly ICollectiblesService _collectiblesService;
        private readonly CardTypeConverter _cardTypeConverter;
    }
}
