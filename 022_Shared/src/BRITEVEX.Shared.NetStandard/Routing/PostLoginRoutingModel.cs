/*
 * Describes where to route after login. A new instance targets PostLoginRoutingTarget.Default,
 * shows the slot preloader and has TargetSlotId 0.
 */
namespace BRITEVEX.Contracts.Routing
{
    public class PostLoginRoutingModel
    {
        public PostLoginRoutingTarget RoutingTarget;
        public int TargetSlotId;
        public bool ShowSlotPreloader;
        /// <summary>
        /// Builds a fresh instance on every read, so callers may change it without affecting anyone
        /// else.
        /// </summary>
        public static PostLoginRoutingModel Default => new PostLoginRoutingModel();

        public PostLoginRoutingModel()
        {
            RoutingTarget = PostLoginRoutingTarget.Default;
            ShowSlotPreloader = true;
        }
    }
}
