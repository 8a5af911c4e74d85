/*
 * Carries the container node into which an arena page controller builds its view.
 */
using Evtero.Scene.V3;

namespace BRITEVEX.Shared.SlotoClub.ClubArena
{
    public class PageParameters
    {
        public readonly ContainerNode PageContainer;

        public PageParameters(ContainerNode pageContainer)
        {
            PageContainer = pageContainer;
        }
    }
}
