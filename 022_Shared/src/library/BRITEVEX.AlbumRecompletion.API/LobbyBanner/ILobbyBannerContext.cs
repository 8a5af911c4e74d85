/*
 * Supplies a lobby banner with its container node, the in-app user message model (imported under
 * the alias InAppModel) and the conversion availability info.
 */
using Evtero.Scene.V3;
using InAppModel = BRITEVEX.InApp.API.Model.UserMessageModel;
using BRITEVEX.AlbumRecompletion.API.ConversionDuplicates;

namespace BRITEVEX.AlbumRecompletion.API.LobbyBanner
{
    public interface ILobbyBannerContext
    {
        ContainerNode Container { get; }
        InAppModel InAppMessage { get; }    
        ConversionAvailabilityInfo ConversionAvailabilityInfo { get; }
    }
}
