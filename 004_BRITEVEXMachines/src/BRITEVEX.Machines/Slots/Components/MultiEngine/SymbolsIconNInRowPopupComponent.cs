#pragma warning disable 0618

using System.Linq;
using SYDENOR.Common.View;
using BRITEVEX.AutofacExtensions.Factories;
using BRITEVEX.EventBusExtensions.Commands;
using BRITEVEX.InGameNotifications.API.Contracts.Repository;
using BRITEVEX.Machines.UI;
using Evtero;
using SM.ReelsEngine;
using SM.Segmentation.API;

namespace BRITEVEX.Machines.Slots.Components.MultiEngine
{
    /// <summary>
    /// The newer symbols-icon N-in-row popup: built on NInRowPopupComponent (PopupIconInfo, Line[] win lines).
    /// A symbol icon (one of Params.Symbols) is drawn with its non-single sprite, NonSingleIconsIdOffset further on.
    /// The older one on FiveInRowPopupComponent is BRITEVEX.Machines.Slots.Components.PopupsComponents.SymbolsIconNInRowPopupComponent.
    /// </summary>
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
            return base.GetIconSprite(Params.Symbols.Any(x => x.Index == iconId) ? iconId + NonSingleIconsIdOffset : iconId, size);
        }
    }
}
