/*
 * Immutable inputs for the album recompletion lobby banner: the scene container node, the in-app
 * message model, and the conversion availability info. All three are set once, in the constructor.
 */
using Evtero.Scene.V3;
using BRITEVEX.AlbumRecompletion.API.ConversionDuplicates;
using BRITEVEX.InApp.API.Model;

namespace BRITEVEX.AlbumRecompletion.API.LobbyBanner
{
    public class LobbyBannerContext : ILobbyBannerContext
    {
        public UserMessageModel InAppMessage { get; }
        public ContainerNode Container { get; }
        public ConversionAvailabilityInfo ConversionAvailabilityInfo { get; }

        public LobbyBannerContext(ContainerNode container, UserMessageModel message,
            ConversionAvailabilityInfo conversionAvailabilityInfo)
        {
            Container = container;
            InAppMessage = message;
            ConversionAvailabilityInfo = conversionAvailabilityInfo;
        }
    }
}
