using BRITEVEX.Machines.Slots.Common.Comonents;
using BRITEVEX.Machines.Slots.Components;
using BRITEVEX.Machines.Slots.Games.Common;


namespace BRITEVEX.Machines.Slots.Games.Game315
{
	/// <summary>
	/// Компонент, который конструирует план необходимых действий в ответ на получение ответа от сервера.
	/// План - различные аниматоры, выигрыши, бонусы и тд.
	/// </summary>
	internal class LuckyDerbyActionPlanBuilderComponent : ActionPlanBuilderComponent
	{
		protected override void OnInitialize()
		{
			GameEnvironment.ActionPlanBuilder = new LuckyDerbyActionPlanBuilder(
			GameEnvironment.ReelEngine, GameEnvironment.LineModel,
				GameEnvironment.LineRenderObject, string.Empty,
				GameEnvironment.AnticipatorActivator, GameEnvironment.WildActivator, GameEnvironment.FeatureActivator,
				Params.WildIcons, Params.ScatterIcons, new ReelsEngine.BaseWildEnumerator(1),
				GameEnvironment.GameStateMachine
			);
		}

	}
}
