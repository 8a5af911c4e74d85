/*
 * Changes only the sprite lookup of the five-in-row popup. Icon ids listed in Params.LongIcons are
 * shifted by 32 before the base lookup, while other ids pass through. For example, long icon 5
 * loads sprite 37, and a regular icon 5 loads sprite 5.
 */
using System.Linq;
using ReelsEngine.ReelsSceneObjects;
using BRITEVEX.Shared;
using BRITEVEX.Shared.Common.Views.Overlays;

namespace BRITEVEX.Machines.Slots.Components.PopupsComponents
{
    internal class LongIconFiveInRowPopupComponent : LobbyPopups.FiveInRowPopupComponent
    {
        public LongIconFiveInRowPopupComponent(UIFactory uiFactory, IOverlayFactory loadingOverlayFactory,
            CommandFactory commandFactory)
            : base(uiFactory, loadingOverlayFactory, commandFactory)
        {
        }

        protected override IconsSceneObject GetIconSprite(int iconId)
        {
            return base.GetIconSprite(Params.LongIcons.Any(x => x.Icon == iconId) ? iconId + 32 : iconId);
        }
    }
}
