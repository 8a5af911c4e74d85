/*
 * A view that takes message nodes and can clear its holder.
 */
using Evtero.Scene.V3;

namespace BRITEVEX.Shared.SlotoClub.UI.Interfaces
{
    public interface ISlotoClubMessageView
    {
        void AddMessageView(ContainerNode view);

        void ClearSlotoClubViewHolder();
    }
}
