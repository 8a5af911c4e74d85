/*
 * Exposes a single task, WaitForAllow, for callers to await.
 */
using System.Threading.Tasks;

namespace BRITEVEX.Machines.LevelUp
{
    public interface ILevelUpPopupAllower
    {
        Task WaitForAllow { get; }
    }
}
