/*
 * A view that places a given tooltip node into its holder.
 */
using Evtero.Scene.V3;

namespace BRITEVEX.Shared.SlotoClub.UI.Interfaces
{
    public interface ISlotoClubTooltipView
    {
        void PutToolTipToHolder(AbstractNode slotoClubTooltip);
    }
}
