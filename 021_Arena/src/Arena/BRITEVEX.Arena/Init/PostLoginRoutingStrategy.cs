/*
 * Picks where to send the user after login by asking routers one at a time and keeping the first
 * usable answer.
 */
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using BRITEVEX.Contracts.Routing;
using XLog;


namespace BRITEVEX.Arena.Init
{
    public class PostLoginRoutingStrategy
    {
        private IPostLoginRouter[] _routers;

        public PostLoginRoutingStrategy(IPostLoginRouter[] routers)
        {
            _routers = routers;
        }
        
        public async Task<PostLoginRoutingModel> GetRoutingModel(CancellationToken stopToken)
        {
            var model = PostLoginRoutingModel.Default;
            
            // OrderBy sorts by the Priority enum's values in ascending order and keeps the given
            // order among equal priorities.
            var orderedRouters = _routers.OrderBy(ext => ext.Priority);
            foreach (var router in orderedRouters)
            {
                // Cancellation is checked only between routers. Since model changes only right
                // before break, a cancelled run returns the default model.
                if (stopToken.IsCancellationRequested)
                {
                    Log.Warn("Routing processing was canceled.");
                    return model;
                }

                var routingModel = await router.Execute();
                // A null result, or one targeting ContentGatheringTab, counts as no answer and the
                // next router is asked. With no answer or an empty array, Default is returned.
                if (routingModel != null && routingModel.RoutingTarget != PostLoginRoutingTarget.ContentGatheringTab)
                {
                    model = routingModel;
                    break;
                }
            }

            Log.Info("Routing after login to " + model.RoutingTarget);
            
            return model;
        }
        
        private static readonly Logger Log = LogManager.Default.GetLogger(nameof(PostLoginRoutingStrategy));

    }
}
