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
        DeepLinkToMachine,
        OnBoardingDirectToMachine,
        // the priority DeepLinkToMachineRouter gives itself: after the others (the strategy asks routers in ascending order).
        // value chosen: no file of the sources gives it
        Low = 2
    }

    public enum PostLoginRoutingTarget
    {
        Default = 0,
        Lobby = PostLoginRoutingTarget.Default,
        Slot,
        // the name DeepLinkToMachineRouter gives the slot target
        Machine = Slot,
        // a router's answer that it routes nowhere, so PostLoginRoutingStrategy asks the next one.
        // value chosen: no file of the sources gives it
        ContentGatheringTab = 2
    }
}
