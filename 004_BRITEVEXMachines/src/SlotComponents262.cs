/* THIS FILE IS GENERATED */
// ReSharper disable RedundantNameQualifier
namespace BRITEVEX.Machines.Slots.Info
{
    using System.Collections.Generic;

    using Autofac;

    using BRITEVEX.Machines.Slots.Components;
    using BRITEVEX.Machines.Slots.Components.PopupsComponents;
    using BRITEVEX.Machines.Slots.Games.Common;
    using BRITEVEX.Machines.Slots.Games.Game262;


    using ReelsEngine;

    using BRITEVEX.Machines.Slots.Components.BottomPanelComponents;
    using BRITEVEX.Machines.Slots.Components.Animations;

    /// <summary>
    /// Edits the DefaultSlotComponents defaults for this game in Configure, mostly by replacing
    /// stock components with BarBoom-prefixed ones.
    /// </summary>
    internal class SlotComponents262 : DefaultSlotComponents
    {

        /// <summary>
        /// Takes the ComponentFactory under the name serviceLocator and only passes it to the base
        /// constructor.
        /// </summary>
        public SlotComponents262(ComponentFactory serviceLocator) : 
                base(serviceLocator)
        {
        }
        protected override void Configure() 
        {
            // Four BarBoom-prefixed components are appended before any replacement is made.
            this.Append(typeof(BarBoomFireworksComponent));
            this.Append(typeof(BarBoomAlwaysStopSoundComponent));
            this.Append(typeof(BarBoomFreeSpinAnimationComponent));
            this.Append(typeof(BarBoomFreeSpinsBottomPanelComponent));
            this.Replace(typeof(BalanceComponent), typeof(BarBoomBalanceComponent));
            // The icon model and the reel sound model are the two replacements here that do not
            // use a BarBoom-prefixed type.
            this.Replace(typeof(IconModelComponent), typeof(MultiBonusIconModelComponent));
            this.Replace(typeof(GiftPopupsComponent), typeof(BarBoomGiftPopupsComponent));
            this.Replace(typeof(BonusAnimationComponent), typeof(BarBoomBonusAnimationComponent));
            this.Replace(typeof(ReelSoundModelComponent), typeof(AlternatingReelSoundModelComponent));
            this.Replace(typeof(EndFreespinPopupComponent), typeof(BarBoomEndFreespinPopupComponent));
            this.Replace(typeof(ActionPlanBuilderComponent), typeof(BarBoomActionPlanBuilderComponent));
            this.Replace(typeof(FreeSpinsIndicatorComponent), typeof(BarBoomFreeSpinsIndicatorComponent));
            // Both free-spin popups, the start one here and the end one above, are given BarBoom
            // types.
            this.Replace(typeof(DefaultStartFreespinPopupComponent), typeof(BarBoomStartFreespinPopupComponent));
            // FreeSpinsBackgroundComponent is the one default removed without a substitute, and
            // its removal is the last call.
            this.Remove(typeof(FreeSpinsBackgroundComponent));
        }
    }
}
