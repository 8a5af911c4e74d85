/*
 * Binds the DeleteGame command on the BRITEVEX.Shared:Games topic to DeleteGameBusCommand when the
 * binder is constructed.
 */
using EventBus;
using EventBus.Extensions.Commands;
using BRITEVEX.EventBusExtensions.Commands;

namespace BRITEVEX.Arena.Arena.Arena.DeleteGame
{
    public class DeleteGameCommandBinder : GenericCommandBinder
    {
        public DeleteGameCommandBinder(IEventBusSubscriber subscriber) : base(subscriber, "BRITEVEX.Shared:Games")
        {
            Bind("DeleteGame").To<DeleteGameBusCommand>().Build();
        }
    }
}
