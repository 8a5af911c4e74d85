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
        OnBoardingDirectToMachine
    }

    public enum PostLoginRoutingTarget
    {
        Default = 0,
        Lobby = PostLoginRoutingTarget.Default,
        Slot

    }
}
