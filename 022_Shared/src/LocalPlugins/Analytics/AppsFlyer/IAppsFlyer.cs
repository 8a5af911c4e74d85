/*
 * Contract whose only member is an Initialize method returning a Task to await.
 */
using System.Threading.Tasks;

namespace BRITEVEX.Shared.Analytics.AppsFlyer
{
    public interface IAppsFlyer
    {
        Task Initialize();
    }
}
