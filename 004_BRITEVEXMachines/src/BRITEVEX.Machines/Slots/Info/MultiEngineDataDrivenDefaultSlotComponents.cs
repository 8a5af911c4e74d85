/*
 * Converts the data-driven default slot component set to multi-engine. It adds a response holder
 * and swaps the sticky wild, anticipator, reel, icon, line, sound, popup and state components for
 * multi-engine versions. It replaces the feature builder, the reel animation builder and the reel
 * action data builder. It also aliases the fake anticipator activator to the multi-engine
 * activator base type and leaves Configure empty.
 */
namespace BRITEVEX.Machines.Slots.Info
{
    using System;

    using BRITEVEX.Machines.Slots.Components;
    using BRITEVEX.Machines.Slots.Components.Infra;
    using BRITEVEX.Machines.Slots.Components.MultiEngine;
    using BRITEVEX.Machines.Slots.Components.Promotions.StickyWilds;
    using BRITEVEX.Machines.Slots.Games.Common;
    using BRITEVEX.Machines.Slots.Games.Common.Features;
    using BRITEVEX.Machines.Slots.Games.Common.ReelActions;
    using BRITEVEX.Machines.Slots.Games.Common.ReelActions.DefaultBehavior;
    using BRITEVEX.Machines.Slots.Games.Common.SlotState;

    [Obsolete("use MultiEngineDataDrivenDefaultSlotWithFeatureBetComponents instead")]
    public class MultiEngineDataDrivenDefaultSlotComponents : DataDrivenDefaultSlotComponents
    {
        public MultiEngineDataDrivenDefaultSlotComponents(
            ComponentFactory controllerContext, SlotContext slotContext = null)
            : base(controllerContext, slotContext)
        {
        }

        protected override void Register()
        {
            base.Register();

            this.Append<MultiEngineResponseHolderComponent>();
            // The promo sticky wild is removed, and the multi-engine sticky wild is appended under
            // the StickyWildComponent type.
            this.Remove<StickyWildWithPromoComponent>();
            this.AppendAs<MultiEngineStickyWildComponent, StickyWildComponent>();

            this.Replace<AnticipatorActivatorComponent, MutliEngineFakeAnticipatorActivatorComponent>();
            this.Replace<FreeSpinsBackgroundComponent, MultiEngineFreeSpinsBackgroundComponent>();
            this.Replace<ReelConfigComponent, MultiEngineReelConfigComponent>();
            this.Replace<IconEnumeratorComponent, MultiEngineIconEnumeratorComponent>();
            this.Replace<IconRenderObjectComponent, MultiEngineIconRenderObjectComponent>();
            this.Replace<AnimIconRenderObjectComponent, MultiEngineAnimIconRenderObjectComponent>();
            this.Replace<DataDrivenGameStateMachineComponent, MultiEngineDataDrivenGameStateMachineComponent>(false);
            this.Replace<LineModelComponent, MultiEngineLineModelComponent>();
            this.Replace<LineRendererComponent, MultiEngineLineRendererComponent>();
            this.Replace<ReelEngineComponent, MultiEngineReelEngineComponent>();
            this.Replace<ReelSoundModelComponent, MultiEngineReelSoundModelComponent>();
            this.Replace<Components.PopupsComponents.LobbyPopups.NInRowPopupComponent, MultiEngineNInRowPopupComponent>();
            this.Replace<DividedIconModelComponent, MultiEngineIconModelComponent>();

            // Lets code that resolves MultiEngineAnticipatorActivatorComponentBase receive the
            // fake activator installed above.
            this.SetAliases(typeof(MutliEngineFakeAnticipatorActivatorComponent),
                typeof(MultiEngineAnticipatorActivatorComponentBase));

            this.Replace<SlotStateComponent, MultiEngineSlotStateComponent>(false);

            // The multi-engine feature builder is registered as IAnalyzeResponse instead of
            // directly replacing FeatureBuilderComponent.
            this.Remove<FeatureBuilderComponent>();
            this.AppendAs<MultiEngineFeatureBuilderComponent, IAnalyzeResponse>();
            this.Replace<ReelsAnimationBuilderComponent, MultiEngineReelsAnimationBuilderComponent>(false);
            
            this.Replace<ReelsActionDataBuilderComponent, MultiEngineReelsActionDataBuilderComponent>(false);
        }

        /// <summary>
        /// Empty and without a base call, so the configuration DataDrivenDefaultSlotComponents
        /// applies in Configure is skipped for this class and for subclasses that do not override
        /// it again.
        /// </summary>
        protected override void Configure()
        {
        }
    }
}
