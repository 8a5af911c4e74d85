/*
 * Builds the component set for slot 338 from the defaults. Each Replace call names a default
 * component type and the type used in its place. The respins, rhombus-reel, symbol reel-config and
 * AliceReturn types take over balance, reels, icons, state machine, autospin, popups and
 * backgrounds. The Append calls then add components with no default counterpart: welcome sound,
 * Cheshire Cat, respin animation, scatter popup and sticky wilds.
 */
using BRITEVEX.Machines.Slots.Components;
using BRITEVEX.Machines.Slots.Components.BottomPanelComponents;
using BRITEVEX.Machines.Slots.Components.Autospins;
using BRITEVEX.Machines.Slots.Components.PopupsComponents;
using BRITEVEX.Machines.Slots.Components.PopupsComponents.LobbyPopups;
using BRITEVEX.Machines.Slots.Games.Common;
using BRITEVEX.Machines.Slots.Games.Game338;
using BRITEVEX.Machines.Slots.RhombusSlot;
using BRITEVEX.Machines.Slots.RespinsSlot;

namespace BRITEVEX.Machines.Slots.Info
{
    class SlotComponents338 : DefaultSlotComponents
    {
        public SlotComponents338(ComponentFactory serviceLocator)
            : base(serviceLocator)
        {
        }

        protected override void Configure()
        {
            // The balance, state machine and autospin replacements all come from the respins set,
            // so they switch together.
            Replace(typeof(BalanceComponent), typeof(RespinsBalanceComponent));
            Replace(typeof(ReelConfigComponent), typeof(SymbolReelConfigComponent));
            Replace(typeof(IconModelComponent), typeof(AliceReturnIconModelComponent));
            // Rhombus reel engine paired with the symbol-based reel config replaced just above.
            Replace(typeof(ReelEngineComponent), typeof(RhombusSlotReelEngineComponent));
            Replace(typeof(BottomPanelComponentBase), typeof(AliceReturnBottomPanelComponent));
            Replace(typeof(IconEnumeratorComponent), typeof(AliceReturnIconEnumeratorComponent));
            Replace(typeof(GameStateMachineComponent), typeof(RespinsGameStateMachineComponent));
            Replace(typeof(IconRenderObjectComponent), typeof(AliceReturnIconRenderObjectComponent));
            Replace(typeof(ActionPlanBuilderComponent), typeof(AliceReturnActionPlanBuilderComponent));
            Replace(typeof(AnticipatorActivatorComponent), typeof(AliceReturnAnticipatorsActivatorComponent));
            Replace(typeof(DefaultStartFreespinPopupComponent), typeof(AliceReturnStartFreespinPopupComponent));
            Replace(typeof(FiveInRowPopupComponent), typeof(AliceReturnNInRowPopupComponent));
            Replace(typeof(EndFreespinPopupComponent), typeof(AliceReturnEndFreespinPopupComponent));
            Replace(typeof(EmotionsGameComponent), typeof(SeparateEmotionsGameComponent));
            Replace(typeof(AutospinComponent), typeof(RespinsAutospinComponent));
            Replace(typeof(FreeSpinsBackgroundComponent), typeof(DoubleFreeSpinsBackgroundComponent));
            // These seven types are added on top of the defaults rather than taking the place of
            // an existing entry.
            Append(typeof(WelcomeSoundComponent));
            Append(typeof(AliceReturnCheshireCatComponent));
            Append(typeof(AliceReturnRespinsAnimationBuilderComponent));
            Append(typeof(AliceReturnFreeReSpinsSoundComponent));
            Append(typeof(AliceReturnScatterPopupComponent));
            Append(typeof(AliceReturnRespinsAnimationComponent));
            Append(typeof(CompositeStickyWildComponent));
        }
    }
}
