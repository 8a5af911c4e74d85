/*
 * Asynchronously decides whether navigating to a destination should go to the slim arena.
 */
namespace BRITEVEX.Arena.Arena.SlimArena
{
    using System.Threading.Tasks;

    using BRITEVEX.Contracts.Arena;

    public interface ISlimArenaRedirector
    {
        Task<bool> IsNeedToRedirectToSlimArena(ArenaDestination destination);
    }
}
