/* THIS FILE IS GENERATED */
// ReSharper disable RedundantNameQualifier
namespace BRITEVEX.Machines.Slots.Info
{
    using System.Collections.Generic;

    using Autofac;

    using BRITEVEX.Machines.Slots.Components;
    using BRITEVEX.Machines.Slots.Components.PopupsComponents;
    using BRITEVEX.Machines.Slots.Components.Promotions.StickyWilds;
    using BRITEVEX.Machines.Slots.Games.Game330;


    using ReelsEngine;

    using BRITEVEX.Machines.Slots.Components.ReferenceAnticipators;
    /*START_BODY*/

    internal class SlotComponents330 : DefaultSlotComponents
    {

        public SlotComponents330(ComponentFactory controllerContext)
            : base(controllerContext)
        {}
        /// <summary>
        /// The five replacements come first and the appends after them, so the appended types are
        /// added after every swap in this method.
        /// </summary>
        protected override void Configure()
        {
            this.Replace(typeof(ActionPlanBuilderComponent), typeof(WildPizzeriaActionPlanBuilderComponent));
            this.Replace(typeof(IconModelComponent), typeof(WildPizzeriaIconModelComponent));
            this.Replace(typeof(AnticipatorActivatorComponent), typeof(ReferenceAnticipatorsActivatorComponent));
            this.Replace(typeof(DefaultStartFreespinPopupComponent), typeof(AdditionalStartFreespinPopupComponent));
            this.Replace(typeof(EmotionsGameComponent), typeof(SeparateEmotionsGameComponent));
            this.Append(typeof(WelcomeSoundComponent));
            this.Append(typeof(FreeSpinsLowSoundComponent));
            this.Append(typeof(RangeBetManagerConfigComponent));
            // Two WildPizzeria types are appended, one for wild icon info and one for building
            // wild animations.
            this.Append(typeof(WildPizzeriaWildIconInfoComponent));
            this.Append(typeof(WildPizzeriaWildAnimationBuilderComponent));
            // The promo sticky-wild type is removed just before the plain StickyWildComponent is
            // appended, which keeps this pair of calls together.
            this.Remove(typeof(StickyWildWithPromoComponent));
            this.Append(typeof(StickyWildComponent));
            // Configure<IconModelComponent> is called after the Replace that swapped the icon
            // model for WildPizzeriaIconModelComponent, and its lambda receives the component
            // typed as IconModelComponent.
            this.Configure<IconModelComponent>(
                (c) =>
                {
                    // The chained assignment sets SoundsPathMode to ScenePathMode.PerGame first,
                    // then sets IconsPathMode to the same value.
                    c.IconsPathMode = c.SoundsPathMode = ScenePathMode.PerGame;
                });
        }
    }
}
