/*
 * Snapshot of what is still running on a slot machine, with two summary flags computed once in the
 * constructor from the individual flags.
 */
namespace BRITEVEX.EventBusExtensions.Slots {
    public class SlotActivityContext {
        public readonly bool HasSlotActivity;
        public readonly bool HasSpinActivity;
        public readonly bool AreFreespinsActive;
        public readonly bool AreRespinsActive;
        public readonly bool AreAnyBonusesActive;
        public readonly bool AreAnyMinigamesActive;
        public readonly bool AreAnyPopupsLeft;
        public readonly bool AreAnyModulesMinigameActive;

        public bool NoSlotActivity => !HasSlotActivity;
        public readonly bool IsReelsStopped;

        public SlotActivityContext(bool areFreespinsActive,
                                   bool areRespinsActive,
                                   bool areAnyBonusesActive,
                                   bool areAnyMinigamesActive,
                                   bool areAnyPopupsLeft,
                                   bool areAnyModulesMinigameActive,
                                   bool isReelsStopped = false) {
            AreFreespinsActive = areFreespinsActive;
            AreRespinsActive = areRespinsActive;
            AreAnyBonusesActive = areAnyBonusesActive;
            AreAnyMinigamesActive = areAnyMinigamesActive;
            AreAnyPopupsLeft = areAnyPopupsLeft;
            AreAnyModulesMinigameActive = areAnyModulesMinigameActive;

            // HasSpinActivity covers only free spins and respins. HasSlotActivity adds bonuses,
            // minigames, remaining popups and module minigames. Example: with only popups left,
            // HasSpinActivity is false, HasSlotActivity is true and NoSlotActivity is false.
            HasSpinActivity = AreFreespinsActive || AreRespinsActive;
            HasSlotActivity = HasSpinActivity || AreAnyBonusesActive || AreAnyMinigamesActive || AreAnyPopupsLeft || AreAnyModulesMinigameActive;
            // IsReelsStopped takes no part in either summary flag and defaults to false.
            IsReelsStopped = isReelsStopped;
        }
    }
}
