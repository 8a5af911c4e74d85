/*
 * Maps two command names under the UnlockShinySets topic prefix to their command classes,
 * ShowUnlockedShinySets and CheckUnlockedShinySets.
 */
using EventBus;
using BRITEVEX.EventBusExtensions.Commands;

namespace BRITEVEX.SlotoCardsV2.UnlockShinySets.Bootstrap.Command
{
    public class UnlockShinySetsCommandsBinder : GenericCommandBinder
    {
        public UnlockShinySetsCommandsBinder(IEventBusSubscriber subscriber) : base(subscriber,
            "BRITEVEX.SlotoCardsV2.UnlockShinySets")
        {
            Bind("ShowUnlockedShinySets").To<ShowUnlockedShinySetsEventBusCommand>()
                .Build();
            Bind("CheckUnlockedShinySets").To<CheckUnlockedShinySetsEventBusCommand>()
                .Build();
        }
    }
}
