/*
 * Defines post-login routers that each report a priority and asynchronously produce a routing
 * model, plus the enums for priority and target.
 */
using System.Threading.Tasks;

namespace BRITEVEX.Contracts.Routing
{
    
    public interface IPostLoginRouter
    {
        Task<PostLoginRoutingModel> Execute();

        PostLoginRoutingPriority Priority { get; }
    }
    
    public enum PostLoginRoutingPriority
    {
        /// <summary>
        /// Implicit values here are 0 and 1, so Low at 2 is the largest priority value.
        /// </summary>
        DeepLinkToMachine,
        OnBoardingDirectToMachine,
        // value chosen
        Low = 2
    }

    public enum PostLoginRoutingTarget
    {
        Default = 0,
        Lobby = PostLoginRoutingTarget.Default,
        /// <summary>
        /// Slot follows Lobby, which equals Default 0, so Slot is 1; Machine aliases 1 and
        /// ContentGatheringTab is 2.
        /// </summary>
        Slot,
        Machine = Slot,
        // value chosen
        ContentGatheringTab = 2
    }
}
