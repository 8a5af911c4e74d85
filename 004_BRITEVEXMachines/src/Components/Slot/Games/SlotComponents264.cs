/*
 * Edits the default slot component set to use reference anticipators and a multi-icon divided icon
 * model. The generic Replace overloads take a lambda that sets properties on the replacement
 * component.
 */
using BRITEVEX.Machines.Slots.Components;
using BRITEVEX.Machines.Slots.Components.PopupsComponents;
using BRITEVEX.Machines.Slots.Components.PopupsComponents.LobbyPopups;
using BRITEVEX.Machines.Slots.Components.ReferenceAnticipators;
using BRITEVEX.Machines.Slots.Components.Sounds;
using BRITEVEX.Machines.Slots.Games.Common;

namespace BRITEVEX.Machines.Slots.Info
{
    internal class SlotComponents264 : DefaultSlotComponents
    {
        /// <summary>
        /// Name pattern for the scatter icons; {0} is filled by string formatting.
        /// </summary>
        public const string ScatterIconPattern = "scatter_{0}";

        public SlotComponents264(ComponentFactory serviceLocator) : base(serviceLocator)
        {
        }

        protected override void Configure()
        {
            Append(typeof(FreeSpinsRegularSoundComponent));

            Replace(typeof (AnticipatorActivatorComponent), typeof (ReferenceAnticipatorsActivatorComponent));
            Replace(typeof (ReelSoundModelComponent), typeof (NSoundsReelSoundModelComponent));
            // Icon index 1 here must match the IconIndex given to the icon model below.
            Replace<ActionPlanBuilderComponent, AnticipatorIconBlinkActionPlanBuilderComponent>(c=>{c.IconIndex = 1;});
            Replace<IconModelComponent, MultiIconDividedModelComponent>(c =>
            {
                c.IconIndex = 1;
                c.IconPattern = ScatterIconPattern;
                c.ReelsCount = 5;
            });
            Remove(typeof (DefaultStartFreespinPopupComponent));
        }
    }
}
