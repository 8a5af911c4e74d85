/*
 * Shows the N-in-a-row popup using different artwork for the machine's long icons, by mapping
 * their ids before asking the base popup for a sprite.
 */
using System.Linq;
using SYDENOR.Common.View;
using BRITEVEX.AutofacExtensions.Factories;
using BRITEVEX.EventBusExtensions.Commands;
using BRITEVEX.InGameNotifications.API.Contracts.Repository;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.Components.PopupsComponents.LobbyPopups;
using BRITEVEX.Machines.UI;
using SM.ReelsEngine;
using SM.Segmentation.API;
using Evtero;

namespace BRITEVEX.Machines.Slots.Components.PopupsComponents
{
    public class LongIconNInRowPopupComponent : LobbyPopups.NInRowPopupComponent
    {
           public LongIconNInRowPopupComponent(UIFactory uiFactory,
                                       IOverlayFactory loadingOverlayFactory, CommandFactory commandFactory,
                                       IFeatureProvider featureProvider,
                                       IInGameNotificationsRepositoryProducer inGameNotificationsRepository,
                                       GenericCommandProxy commandProxy)
            : base(uiFactory, loadingOverlayFactory, commandFactory, featureProvider, inGameNotificationsRepository, commandProxy)
        {
        }
        
        protected override IconsSceneObject GetIconSprite(int iconId, Size size)
        {
            // Any icon id that appears in Params.LongIcons is shifted by 32 before the base
            // lookup; other ids pass through unchanged. For example, if 5 is a long icon, id 5
            // becomes 37, and an id not in the list stays as it is.
            return base.GetIconSprite(Params.LongIcons.Any(x => x.Icon == iconId) ? iconId + 32 : iconId, size);
        }
    }
}
