/* THIS FILE IS GENERATED */
// ReSharper disable RedundantNameQualifier
namespace BRITEVEX.Machines.Slots.Info
{
    using System.Collections.Generic;

    using Autofac;

    using BRITEVEX.Machines.Slots.Components;
    using BRITEVEX.Machines.Slots.Components.PopupsComponents;
    using BRITEVEX.Machines.Slots.Games.Common;


    using ReelsEngine;

    using BRITEVEX.Machines.Slots.Components.ReferenceAnticipators;

    using BRITEVEX.Machines.Slots.Components.BottomPanelComponents;

    /// <summary>
    /// Reworks the DefaultSlotComponents set through type-keyed Append, Remove and Replace calls
    /// made in Configure.
    /// </summary>
    internal class SlotComponents21 : DefaultSlotComponents
    {

        public SlotComponents21(ComponentFactory controllerContext) : 
                base(controllerContext)
        {
        }
        protected override void Configure() 
        {
            // LineButtonsComponent is appended first, before any removal or replacement.
            this.Append(typeof(LineButtonsComponent));
            this.Remove(typeof(DefaultStartFreespinPopupComponent));
            // The anticipator activator is removed with no replacement, where several other sets
            // swap in a different activator type.
            this.Remove(typeof(AnticipatorActivatorComponent));
            this.Append(typeof(FreeSpinsRegularSoundComponent));
            this.Replace(typeof(ActionPlanBuilderComponent), typeof(RegularWildActionPlanBuilderComponent));
            // DividedIconModelComponent is used as is, with no configuration lambda.
            this.Replace(typeof(IconModelComponent), typeof(DividedIconModelComponent));
        }
    }
}
