using BRITEVEX.Shared.Common;
using SYDENOR.Common.Resources;

namespace BRITEVEX.Shared.Common
{
    public interface IGameContentProvider
    {
        /// <summary>
        /// Provides all resource managers. First is base resource
        /// manager and all others are dependent resource managers.
        /// </summary>
        /// <param name="gameId">game id</param>
        /// <returns>hierarchy of resource managers</returns>
        ResourceHierarchyHolder GameContentManagers(int gameId);
    }
}
