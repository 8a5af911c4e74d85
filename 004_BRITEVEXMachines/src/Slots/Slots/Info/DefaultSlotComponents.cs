/*
 * Lists the default component types of a slot in registration order, which is the order in which
 * SlotComponentsBase later creates or resolves them. Register builds the full default list.
 * Configure does nothing here and is the hook where game-specific subclasses append, replace or
 * remove entries, because the base constructor calls it right after Register.
 */
using BRITEVEX.Machines.Slots.Components;
using BRITEVEX.Machines.Slots.Components.Animations;
using BRITEVEX.Machines.Slots.Components.Autospins;
using BRITEVEX.Machines.Slots.Components.Composite;
using BRITEVEX.Machines.Slots.Components.PopupsComponents;
using BRITEVEX.Machines.Slots.Components.Promotions;
using BRITEVEX.Machines.Slots.Components.Promotions.LucyOnReels;
using BRITEVEX.Machines.Slots.Components.Promotions.StickyWilds;
using BRITEVEX.Machines.Slots.Components.Analytics;
using BRITEVEX.Machines.Slots.Components.BottomPanelComponents;
using BRITEVEX.Machines.Slots.Components.PopupsComponents.LobbyPopups;

namespace BRITEVEX.Machines.Slots.Info
{
    public class DefaultSlotComponents : SlotComponentsBase
    {
        public DefaultSlotComponents(ComponentFactory controllerContext, Components.Infra.SlotContext slotContext = null)
            : base(controllerContext, slotContext)
        {
        }

        protected override void Register()
        {
            Append(typeof(CreateSlotComponent));
            Append(typeof(ReelConfigComponent));
            Append(typeof(GameStateMachineComponent));
            Append(typeof(MachineAnalyticsComponent));
            Append(typeof(BalanceComponent));
            Append(typeof(PiggyBankComponent));
            Append(typeof(EmotionsGameComponent));
            Append(typeof(AnimIconRenderObjectComponent));
            Append(typeof(IconRenderObjectComponent));
            Append(typeof(ScatterMinigameRequestorComponent));
            Append(typeof(IconEnumeratorComponent));
            Append(typeof(LucyOnReelsPromotionComponent));

            // In stand mode the stand-mode icon model is stored with IconModelComponent as its
            // base type. Lookups and replacements by IconModelComponent still find it, and the
            // container also exposes it under that type.
            if (SYDENOR.Common.StandMode.On)
            {
                AppendAs(typeof(StandModeIconModelComponent), typeof(IconModelComponent));
            }
            else
            {
                Append(typeof(IconModelComponent));
            }

            Append(typeof(LineRendererComponent));
            Append(typeof(LineModelComponent));
            Append(typeof(ReelSoundModelComponent));
            Append(typeof(PaytableSoundModelComponent));
            Append(typeof(AnticipatorActivatorComponent));
            Append(typeof(WildActivatorComponent));
            Append(typeof(ReelEngineComponent));
            Append(typeof(PromotionInfoComponent));
            Append(typeof(StickyWildWithPromoComponent));
            Append(typeof(ActionPlanBuilderComponent));
            Append(typeof(StickyWildsPromotionComponent));
            Append(typeof(FreeSpinsBackgroundComponent));
            Append(typeof(RegularSpinAnimationComponent));
            Append(typeof(FreespinAnimationComponent));
            Append(typeof(BonusAnimationComponent));
            Append(typeof(ScatterAnimationComponent));
            Append(typeof(DefaultStartFreespinPopupComponent));
            Append(typeof(EndFreespinPopupComponent));
            Append(typeof(GiftPopupsComponent));
            Append(typeof(FreeSpinsIndicatorComponent));
            Append(typeof(FiveInRowPopupComponent));
            Append(typeof(LevelUpRefreshComponent));
            Append(typeof(LevelUpPopupComponent));

            Append(typeof(EndSpinCompositeEventHandlerComponent));
            Append(typeof(ShowLinesComponent));
            Append(typeof(StartBonusGameComponent));
            // Stored with BottomPanelComponentBase as base type, so a replacement must derive from
            // that base and the container also resolves it as BottomPanelComponentBase.
            AppendAs(typeof(DefaultBottomPanelComponent), typeof(BottomPanelComponentBase));
            Append(typeof(AutospinComponent));
            Append(typeof(AutoclosePopups));
            Append(typeof(ScreenLockComponent));

            Append(typeof(MegaWinPopupComponent));

            Append(typeof(EndBonusCompositeEventHandler));
            Append(typeof(EndScatterCompositeEventHandler));
        }

        /// <summary>
        /// Left empty so default slots keep Register's list unchanged; subclasses override it to
        /// edit the list.
        /// </summary>
        protected override void Configure()
        {
        }
    }
}
