/*
 * A single object serves as the initialize context for a picker mini-game set, its data builders
 * and its action builders, because it implements all three context interfaces. It carries the
 * composite total bet, the configured feature triggers, the slot event dispatcher and the
 * promotion-enabled provider. Each is set once in the constructor and is read-only to outside
 * code.
 */
using BRITEVEX.GameNRE.Model;
using BRITEVEX.Machines.Slots.Components.Promotions;
using BRITEVEX.Machines.Slots.Games.Common.CompositeTotalBet.Contracts;
using BRITEVEX.Machines.Slots.Games.Common.MinigameSet.Contracts;
using BRITEVEX.SlotEventDispatcher;

namespace BRITEVEX.Machines.Slots.Games.Common.MinigameSet
{
    public class PickerMinigameInitializeContext : 
        IPickerMinigameInitializeContext, 
        IPickerMinigameDataInitializeContext, 
        IPickerMinigameActionInitializeContext
    {
        public PickerMinigameInitializeContext(
            ICompositeTotalBet compositeTotalBet, 
            NreFeaturesTrigger[] featuresTriggers, 
            ISlotEventDispatcher eventDispatcher,
            IPromotionEnabledProvider promotionEnabledProvider)
        {
            // The featuresTriggers argument is exposed as ConfigTriggers, and the array reference
            // is stored rather than copied.
            ConfigTriggers = featuresTriggers;
            CompositeTotalBet = compositeTotalBet;
            EventDispatcher = eventDispatcher;
            PromotionEnabledProvider = promotionEnabledProvider;
        }
        
        public ICompositeTotalBet CompositeTotalBet { get; private set; }
        
        public NreFeaturesTrigger[] ConfigTriggers { get; private set; }
        
        public ISlotEventDispatcher EventDispatcher { get; private set; }

        public IPromotionEnabledProvider PromotionEnabledProvider { get; private set; }
    }
}
