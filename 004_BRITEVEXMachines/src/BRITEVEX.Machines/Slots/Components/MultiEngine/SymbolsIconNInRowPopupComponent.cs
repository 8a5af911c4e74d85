#pragma warning disable 0618

using System.Linq;
using SYDENOR.Common.View;
using BRITEVEX.EventBusExtensions.Commands;
using BRITEVEX.InGameNotifications.API.Contracts.Repository;
using BRITEVEX.Machines.UI;
using Evtero;
using SM.Segmentation.API;

namespace BRITEVEX.Machines.Slots.Components.MultiEngine
{
    class SymbolsIconNInRowPopupComponent : PopupsComponents.LobbyPopups.NInRowPopupComponent
    {
        public SymbolsIconNInRowPopupComponent(UIFactory uiFactory,
            IOverlayFactory loadingOverlayFactory,
            CommandFactory commandFactory,
            IFeatureProvider featureProvider,
            IInGameNotificationsRepositoryProducer inGameNotificationsRepository,
            GenericCommandProxy commandProxy)
            : base(uiFactory,
                   loadingOverlayFactory,
                   commandFactory,
                   featureProvider,
                   inGameNotificationsRepository,
                   commandProxy)
        {
        }

        protected override IconsSceneObject GetIconSprite(int iconId, Size size)
        {
            // Example: if a symbol has Index 3 and the offset were 100, iconId 3 would be looked
            // up as 103. An id that matches no symbol passes through unchanged.
            return base.GetIconSprite(Params.Symbols.Any(x => x.Index == iconId) ? iconId + NonSingleIconsIdOffset : iconId, size);
        }
    }
}
