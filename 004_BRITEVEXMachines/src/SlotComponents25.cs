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

    using BRITEVEX.Machines.Slots.Games.Game25;
    using BRITEVEX.Machines.Slots.Components.BottomPanelComponents;

    internal class SlotComponents25 : DefaultSlotComponents
    {

        /// <summary>
        /// All adjustments run in the constructor body, after base(controllerContext) has returned,
        /// rather than in a Configure override, and they are made in the listed order.
        /// </summary>
        public SlotComponents25(ComponentFactory controllerContext) : 
                base(controllerContext)
        {
            this.Append(typeof(FreeSpinsInfiniteSoundComponent));
            this.Append(typeof(LineButtonsWithSameValueOneComponent));
            // Both the free-spins background and the default start-freespin popup are removed
            // outright, with nothing put in their place.
            this.Remove(typeof(FreeSpinsBackgroundComponent));
            this.Remove(typeof(DefaultStartFreespinPopupComponent));
            this.Replace(typeof(IconModelComponent), typeof(FortuneFilesIconModelComponent));
            // The anticipator activator is swapped for AnticipatorIconActivatorComponent rather
            // than removed.
            this.Replace(typeof(AnticipatorActivatorComponent), typeof(AnticipatorIconActivatorComponent));
            this.Replace(typeof(ActionPlanBuilderComponent), typeof(RegularWildActionPlanBuilderComponent));
        }
    }
}
