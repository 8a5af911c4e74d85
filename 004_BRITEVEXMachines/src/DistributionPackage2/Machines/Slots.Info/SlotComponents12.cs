/*
 * Builds the component setup for slot 12 in a Configure override. It appends two shared types,
 * removes the start-freespin popup and the anticipator activator, and makes five Replace calls
 * that pair shared types with OrientalSecrets and RegularWild types. The constructor only forwards
 * the ComponentFactory to the base.
 */
using BRITEVEX.Machines.Slots.Components;
using BRITEVEX.Machines.Slots.Games.Common;
using BRITEVEX.Machines.Slots.Games.Game12;

namespace BRITEVEX.Machines.Slots.Info
{
    internal class SlotComponents12 : DefaultSlotComponents
    {
        public SlotComponents12(ComponentFactory controllerContext) : base(controllerContext)
        {
        }

        protected override void Configure()
        {
            // lines values
            Append(typeof(LineButtonsWithSameValueOneComponent));

            // there is no states in free spins
            Remove(typeof(Components.PopupsComponents.DefaultStartFreespinPopupComponent));

            // Here AnticipatorActivatorComponent goes to Remove with no substitute, whereas slots
            // 256, 265, 269, 322, 323, 324 and 326 pass it to Replace.
            Remove(typeof(AnticipatorActivatorComponent));

            // single sound for freeSpins
            Append(typeof(FreeSpinsRegularSoundComponent));

            Replace(typeof(ReelSoundModelComponent), typeof(OrientalSecretsReelSoundModelComponent));

            Replace(typeof(ActionPlanBuilderComponent), typeof(RegularWildActionPlanBuilderComponent));
            Replace(typeof(IconModelComponent), typeof(OrientalSecretsIconModelComponent));
            Replace(typeof(Components.PopupsComponents.EndFreespinPopupComponent), typeof(OrientalSecretsEndFreespinPopupComponent));
            Replace(typeof(Components.Animations.FreespinAnimationComponent), typeof(OrientalSecretsFreespinAnimationComponent));
        }
    }
}
