/*
 * Creates the fast-cash action plan builder from the game environment when the component
 * initializes, passing an empty animation name and a wild enumerator built with 1. It installs the
 * builder as the environment's plan builder and connects the builder's AddCash callback to the
 * bottom panel. The panel's win text therefore shows the fast-cash subtotal first and then the
 * full total.
 */
using ReelsEngine;
using BRITEVEX.Machines.Slots.Components;

namespace BRITEVEX.Machines.Slots.Games.Game335
{
	public class FastCashActionPlanBuilderComponent : ActionPlanBuilderComponent
	{
		private readonly FastCashBottomPanelComponent _bottomPanel;
		private readonly FastCashComponent _fastCashComponent;

		public FastCashActionPlanBuilderComponent(FastCashBottomPanelComponent bottomPanel,
			FastCashComponent fastCashComponent)
		{
			_bottomPanel = bottomPanel;
			_fastCashComponent = fastCashComponent;
		}

		protected override void OnInitialize()
		{
			var actionPlanBuilder = new FastCashActionPlanBuilder(GameEnvironment.ReelEngine, GameEnvironment.LineModel,
				GameEnvironment.LineRenderObject, "", GameEnvironment.AnticipatorActivator,
				GameEnvironment.WildActivator,
				GameEnvironment.FeatureActivator, Params.WildIcons, Params.ScatterIcons, new BaseWildEnumerator(1),
				_fastCashComponent);
			GameEnvironment.ActionPlanBuilder = actionPlanBuilder;

			actionPlanBuilder.AddCash = DoAddCash;
		}

		public void DoAddCash(double amount)
		{
			_bottomPanel.ChangeTotalWinText(amount);
		}
	}
}
