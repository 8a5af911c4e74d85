/*
 * Reel action planner that keeps RegularWildActionPlanBuilder behaviour except for stopping an
 * anticipated spin. For that case it builds a BonusBlinkSlotStopAction from the engine, view
 * reels, configs, sounds, the anticipator activator and the array { 0 }. The engine and
 * anticipator activator are kept in its own fields because only this override needs them.
 */
using System.Collections.Generic;
using Evtero.Actions.Interval;
using ReelsEngine;
using ReelsEngine.BaseGame.Config;
using ReelsEngine.Lines;
using BRITEVEX.Machines.Slots.Components.Actions.Stop;
using SM.ReelsEngine;

namespace BRITEVEX.Machines.Slots.Games.Common.Bonus
{
	class BonusBlinkActionPlanBuilder : RegularWildActionPlanBuilder
	{
		private readonly ReelEngine _engine;
		private readonly IReelAnimationActivator _anticipatorActivator;

		public BonusBlinkActionPlanBuilder(ReelEngine engine,
			ILineModel lineModel,
			IReelsLinesObject lineRenderer,
			string animationName,
			IReelAnimationActivator anticipatorActivator,
			IReelAnimationActivator wildActivator,
			IReelAnimationActivator featureActivator,
			List<int> wildIcons,
			List<int> scatterIcons,
			IWildEnumerator wildEnumerator) : base(engine, lineModel, lineRenderer, animationName, anticipatorActivator, wildActivator, featureActivator, wildIcons, scatterIcons, wildEnumerator)
		{
			_engine = engine;
			_anticipatorActivator = anticipatorActivator;
		}

		/// <summary>
		/// Replaces the base plan for an anticipated stop; every other plan comes from the base
		/// builder.
		/// </summary>
		public override AbstractIntervalAction BuildStopAnticipatedSpinPlan(List<List<int>> viewReels, IAnticipationConfig config, ISpinConfig spinConfig, IReelSoundModel sounds)
		{
			return new BonusBlinkSlotStopAction(_engine, viewReels, spinConfig, config, sounds, _anticipatorActivator, new[] { 0 });
    }
	}
}
