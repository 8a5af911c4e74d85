/*
 * Binds the event-bus command name "CreateSlotoCards", arriving from source "SM.SlotoCards", to
 * CreateSlotoCardsCommand. The binding is built once, when the binder is constructed.
 */
using EventBus;
using BRITEVEX.EventBusExtensions.Commands;
using BRITEVEX.Shared.Collectibles.Command;

namespace BRITEVEX.Shared.Collectibles {
    public class CollectiblesCommandBinder : GenericCommandBinder {
        private const string SourceName = "SM.SlotoCards";
        private const string OpenAlbumCommand = "CreateSlotoCards";

        public CollectiblesCommandBinder(IEventBusSubscriber subscriber) : base(subscriber, SourceName) {
            Bind(OpenAlbumCommand).To<CreateSlotoCardsCommand>().Build();
        }
    }
}
