/*
 * Post-login router that sends the user straight to a slot machine, with the slot preloader, when
 * the offline mode options are on and carry a game id. Otherwise it returns the default routing
 * model.
 */
using System.Threading.Tasks;
using BRITEVEX.Contracts.Routing;
using BRITEVEX.Shared.GameMode;


namespace BRITEVEX.Arena.Init
{
    public class DeepLinkToMachineRouter : IPostLoginRouter
    {
        private readonly OfflineModeOptions _standMode;

        public DeepLinkToMachineRouter(OfflineModeOptions standMode)
        {
            _standMode = standMode;
        }

        public PostLoginRoutingPriority Priority => PostLoginRoutingPriority.Low;

        public Task<PostLoginRoutingModel> Execute()
        {
            // A GameId of zero or below counts as no target, even with the mode on.
            if (_standMode.On && _standMode.GameId > 0)
            {
                return Task.FromResult(new PostLoginRoutingModel
                {
                    RoutingTarget = PostLoginRoutingTarget.Machine, TargetSlotId = _standMode.GameId,
                    ShowSlotPreloader = true
                });
            }

            return Task.FromResult(PostLoginRoutingModel.Default);
        }
    }
}
