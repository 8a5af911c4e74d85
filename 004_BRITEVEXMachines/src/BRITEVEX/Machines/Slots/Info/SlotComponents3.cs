/*
 * Configures game 3. It appends free-spin sound and line button components and makes the icon
 * model look up sounds with ScenePathMode.Deep. It swaps in Farm versions of the icon renderer and
 * action plan builder, and drops the default free-spin start popup.
 */
using BRITEVEX.Machines.Slots.Components;
using BRITEVEX.Machines.Slots.Components.PopupsComponents;
using BRITEVEX.Machines.Slots.Games.Game3;
using BRITEVEX.Machines.Slots.Info;

namespace BRITEVEX.Machines.Slots.Info
{
	class SlotComponents3 : DefaultSlotComponents
	{
		public SlotComponents3(ComponentFactory controllerContext) : base(controllerContext)
		{
		}

		protected override void Configure()
		{
			Append(typeof(FreeSpinsInfiniteSoundComponent));
			Append(typeof(LineButtonsComponent));
			Configure<IconModelComponent>(c =>
			{
                c.SoundsPathMode = ScenePathMode.Deep;
            });

		    Replace(typeof (IconRenderObjectComponent), typeof (FarmIconRenderObjectComponent));
            // This replacement relies on the Append of LineButtonsComponent above having added
            // that entry. It then sets RightPostfix on the postfixed version.
            Replace<LineButtonsComponent, PostfixedLineButtonsComponent>(c =>
		        {
		            c.RightPostfix = "_end";
		        });

            Remove(typeof (DefaultStartFreespinPopupComponent));

            Replace(typeof (ActionPlanBuilderComponent), typeof (FarmActionPlanBuilderComponent));
		}
	}
}
