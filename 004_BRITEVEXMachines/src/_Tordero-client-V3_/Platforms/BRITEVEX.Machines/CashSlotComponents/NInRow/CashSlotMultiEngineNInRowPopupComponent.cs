/*
 * N-in-row popup component for cash slot multi-engine reels, which changes only how the drawable
 * icon for the popup is found. All constructor dependencies pass straight to
 * MultiEngineNInRowPopupComponent. The override finds the node named after the icon id inside the
 * given icon object. It wraps that node's parent in an IconsSceneObject bounded to the requested
 * size.
 */
using SYDENOR.Common.View;
using BRITEVEX.AutofacExtensions.Factories;
using BRITEVEX.EventBusExtensions.Commands;
using BRITEVEX.Machines.Slots.Components.MultiEngine;
using BRITEVEX.Machines.Slots.Games.Common.CashSlotComponents.FakeReels.BigIcons;
using SM.ReelsEngine;
using BRITEVEX.Machines.UI;
using SM.Segmentation.API;
using Evtero;
using Evtero.Scene.V3;
using BRITEVEX.InGameNotifications.API.Contracts.Repository;

namespace BRITEVEX.Machines.Slots.Games.Common.CashSlotComponents.NInRow
{
    internal class CashSlotMultiEngineNInRowPopupComponent : MultiEngineNInRowPopupComponent
    {
        public CashSlotMultiEngineNInRowPopupComponent(
            UIFactory uiFactory,
            IOverlayFactory loadingOverlayFactory,
            CommandFactory commandFactory,
            MultiEngineReelConfigComponent configComponent,
            MultiEngineResponseHolderComponent responseHolder,
            IFeatureProvider featureProvider,
            IInGameNotificationsRepositoryProducer inGameNotificationsRepository,
            GenericCommandProxy commandProxy)
            : base(uiFactory,
                   loadingOverlayFactory,
                   commandFactory,
                   configComponent,
                   responseHolder,
                   featureProvider,
                   inGameNotificationsRepository,
                   commandProxy)
        {
        }

        /// <summary>
        /// Returns a scene object with a single drawable icon and a bounding rectangle of the given
        /// size.
        /// </summary>
        protected override IconsSceneObject GetDrawableIconsSceneobject(AbstractNode iconObject, int iconId, Size size)
        {
            // The node id is built from the icon id, so icon 7 looks up "icon_7".
            AbstractNode icon = iconObject.FindById($"icon_{iconId}");
            return new IconsSceneObject(icon.Parent.Game)
            {
                BoundingRect = new Rectangle(size),
                DrawableIcons =
                {
                    new IconsInfo
                    {
                        // The parent of the matched node is drawn, not the node itself, so the
                        // whole container holding the icon is included.
                        Icon = icon.Parent
                    }
                }
            };
        }
    }
}
