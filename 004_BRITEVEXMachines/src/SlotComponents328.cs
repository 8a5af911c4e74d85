/* THIS FILE IS GENERATED */
// ReSharper disable RedundantNameQualifier
namespace BRITEVEX.Machines.Slots.Info
{
    using Autofac;

    using BRITEVEX.Machines.Slots.Components;
    using BRITEVEX.Machines.Slots.Components.PopupsComponents;
    using BRITEVEX.Machines.Slots.Games.Game328;
    using BRITEVEX.Machines.Slots.NoWinLinesSlot.Components;


    using ReelsEngine;

    using BRITEVEX.Machines.Slots.Components.Animations;
    using BRITEVEX.Machines.Slots.Components.BottomPanelComponents;
    using BRITEVEX.Machines.Slots.Components.ReferenceAnticipators;
    /*START_BODY*/

    internal class SlotComponents328 : DefaultSlotComponents
    {

        /// <summary>
        /// Only forwards the ComponentFactory to DefaultSlotComponents; the component edits are
        /// made in Configure.
        /// </summary>
        public SlotComponents328(ComponentFactory controllerContext)
            : base(controllerContext)
        {}
        protected override void Configure()
        {
            this.Append(typeof(StartSlotPopupComponent));
            // AppendAs takes two types, FreeSpinsLowSoundComponent first and
            // FreeSpinsSoundWithStatesComponent second, unlike the one-type Append calls around
            // it.
            this.AppendAs(typeof(FreeSpinsLowSoundComponent), typeof(FreeSpinsSoundWithStatesComponent));
            this.Append(typeof(NoWinLinesTooltipComponent));
            this.Append(typeof(BigCityWildsComponent));
            this.Replace(typeof(IconModelComponent), typeof(DividedIconModelComponent));
            // The line model and the tooltip appended above are the two NoWinLines types in this
            // set.
            this.Replace(typeof(LineModelComponent), typeof(NoWinLinesLineModelComponent));
            this.Replace(typeof(DefaultBottomPanelComponent), typeof(MultiplierBottomPanelComponent));
            this.Replace(typeof(AnticipatorActivatorComponent), typeof(ReferenceAnticipatorsActivatorComponent));
            // From here to the end, each replacement swaps a default for a BigCity-prefixed type,
            // covering the background, the start popup and the regular, free-spin and bonus
            // animations.
            this.Replace(typeof(FreeSpinsBackgroundComponent), typeof(BigCityFreeSpinsBackgroundComponent));
            // The default start-freespin popup is replaced by a scatter component rather than by
            // another popup type.
            this.Replace(typeof(DefaultStartFreespinPopupComponent), typeof(BigCityScatterComponent));
            this.Replace(typeof(RegularSpinAnimationComponent), typeof(BigCityRegularSpinAnimationComponent));
            this.Replace(typeof(FreespinAnimationComponent), typeof(BigCityFreeSpinAnimationComponent));
            this.Replace(typeof(BonusAnimationComponent), typeof(BigCityBonusAnimationComponent));
        }
    }
}
