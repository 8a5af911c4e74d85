/*
 * Builds the component setup for slot 322, a respins variant. It makes nine Replace calls: four
 * for reel config, action plan builder, start-freespin popup and icon model, then five for the
 * game state machine, autospin, enumerator, balance and anticipator. It appends six types for
 * respin requests, sticky wilds, sound and NeptunesFortune animations.
 */
using BRITEVEX.Machines.Slots.Components;
using BRITEVEX.Machines.Slots.Components.Autospins;
using BRITEVEX.Machines.Slots.Components.PopupsComponents;
using BRITEVEX.Machines.Slots.Games.Common;
using BRITEVEX.Machines.Slots.Games.Game322;
using BRITEVEX.Machines.Slots.RespinsSlot;

namespace BRITEVEX.Machines.Slots.Info
{
    class SlotComponents322 : DefaultSlotComponents
    {
        public SlotComponents322(ComponentFactory controllerContext) : base(controllerContext)
        {
        }

        protected override void Configure()
        {
            Replace(typeof(ReelConfigComponent), typeof (NeptunesFortuneReelConfigComponent));
            Replace(typeof(ActionPlanBuilderComponent), typeof(RegularWildActionPlanBuilderComponent));
            Replace(typeof(DefaultStartFreespinPopupComponent), typeof(AdditionalStartFreespinPopupComponent));
            Replace(typeof(IconModelComponent), typeof(DividedIconModelComponent));

            // The RespinsSlot types replace the state machine, autospin and balance components
            // together, and RespinsRequestorComponent and RespinsStickyWildComponent are appended
            // below. Changing one of them alone would leave the others in place.
            Replace(typeof (GameStateMachineComponent), typeof (RespinsGameStateMachineComponent));
            // AutospinComponent is resolved through the Components.Autospins using directive; slot
            // 326 writes the same type qualified instead.
            Replace(typeof (AutospinComponent), typeof (RespinsAutospinComponent));
            Replace(typeof (IconEnumeratorComponent), typeof (NeptunesFortuneIconEnumeratorComponent));
            Replace(typeof (BalanceComponent), typeof (RespinsBalanceComponent));
            Replace(typeof (AnticipatorActivatorComponent), typeof (NeptunesFortuneAnticipatorActivatorComponent));

            Append(typeof(RespinsRequestorComponent));
            Append(typeof(RespinsStickyWildComponent));
            Append(typeof (RespinsFreeSpinsInfiniteSoundComponent));
            Append(typeof(NeptunesFortuneWelcomeSoundComponent));
            Append(typeof(NeptunesFortuneRespinsAnimationBuilderComponent));
            Append(typeof(NeptunesFortuneRespinsAnimationComponent));
        }
    }
}
