/*
 * Adjusts the five-in-a-row popup for the shifted icon ids. GetIconId converts the base result
 * with ToShortIconId, so ids 5 to 9 become 25 to 29. ShareResult ignores the id it receives. It
 * computes the id again with the one-argument GetIconId and converts it back with ToLongIconId
 * before sharing.
 */
#region using

using System.Collections.Generic;
using ReelsEngine.BaseGame.ReelNetAPI;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.Components.PopupsComponents.LobbyPopups;
using BRITEVEX.Shared;
using BRITEVEX.Shared.Common.Model;
using BRITEVEX.Shared.Common.Views.Overlays;

#endregion

namespace BRITEVEX.Machines.Slots.Games.Game296
{
    internal class SoaringSpinsFiveInRowPopupComponent : FiveInRowPopupComponent
    {
        public SoaringSpinsFiveInRowPopupComponent(UIFactory uiFactory, IOverlayFactory loadingOverlayFactory, CommandFactory commandFactory) : base(uiFactory, loadingOverlayFactory, commandFactory)
        {
        }

        protected override int GetIconId(IEnumerable<Line> winLines, SpinResponseEx response)
        {
            return SoaringSpinsUtils.ToShortIconId(base.GetIconId(winLines, response));
        }

        protected override void ShareResult(SpinResponseEx current, int iconId)
        {
            // Example: a recomputed id of 27 is shared as 7, while an id such as 3 passes through
            // unchanged.
            base.ShareResult(current, SoaringSpinsUtils.ToLongIconId(GetIconId(current)));
        }
    }
}
