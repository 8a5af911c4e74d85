namespace BRITEVEX.Arena.Panels.Bottom.DynamicIcon.SlotoCards.Service
{
    using System.Threading.Tasks;

    using BRITEVEX.Arena.Panels.Bottom.DynamicIcon.SlotoCards.Model;

    public interface ISlotoCardsDynamicIconUrlResolver
    {
        // Without an iteration (-1) the album's own icons (SlotoCardsDynamicIconProvider asks by album only).
        Task<SlotoCardsDynamicIconInfo> ResolveForId(int albumId, int iteration = -1, bool isLimited = false);

        // The icons resolved so far, whose images SlotoCardsDynamicIconLoader loads ahead.
        Task<SlotoCardsPendingIconsInfo> Resolve();
    }
}
