/*
 * Resolves SlotoCards dynamic icon info for one album, or the pending icons overall.
 */
namespace BRITEVEX.Arena.Panels.Bottom.DynamicIcon.SlotoCards.Service
{
    using System.Threading.Tasks;

    using BRITEVEX.Arena.Panels.Bottom.DynamicIcon.SlotoCards.Model;

    public interface ISlotoCardsDynamicIconUrlResolver
    {
        /// <summary>
        /// Callers that omit arguments pass an iteration of -1 and an isLimited of false; these
        /// defaults are compiled into each call site.
        /// </summary>
        Task<SlotoCardsDynamicIconInfo> ResolveForId(int albumId, int iteration = -1, bool isLimited = false);

        Task<SlotoCardsPendingIconsInfo> Resolve();
    }
}
