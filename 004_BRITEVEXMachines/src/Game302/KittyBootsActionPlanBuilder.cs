/*
 * Action plan builder for game 302 that changes only the sound played when line animations start.
 * Everything else is inherited from the regular wild action plan builder, and the constructor
 * passes every argument straight through.
 */
using System.Collections.Generic;
using Evtero;
using Evtero.Actions;
using ReelsEngine;
using ReelsEngine.BaseGame;
using ReelsEngine.BaseGame.Config;
using ReelsEngine.Lines;
using ReelsEngine.ReelsSceneObjects;
using BRITEVEX.Machines.Slots.Games.Common;

namespace BRITEVEX.Machines.Slots.Games.Game302
{
	internal class KittyBootsActionPlanBuilder : RegularWildActionPlanBuilder
	{
		public KittyBootsActionPlanBuilder(ReelEngine engine, ILineModel lineModel, IReelsLinesObject lineRenderer, FastString animationName, IReelAnimationActivator anticipatorActivator, IReelAnimationActivator wildActivator, IReelAnimationActivator featureActivator, List<int> wildIcons, List<int> scatterIcons, IWildEnumerator wildEnumerator)
			: base(engine, lineModel, lineRenderer, animationName, anticipatorActivator, wildActivator, featureActivator, wildIcons,
				scatterIcons, wildEnumerator)
		{
		}

		/// <summary>
		/// Calls the shared StartLineSound helper with the blink duration and blink iterations from
		/// the spin config, the wild icon list and a true flag. As a result, line sounds follow the
		/// same blink timing as the line animation.
		/// </summary>
		protected override AbstractIntervalAction GetStartLineSoundAction(AnimationLinesData data, ISpinConfig config, IReelSoundModel sounds)
		{
			return BRITEVEX.Machines.Slots.Games.Common.RegularWildActionPlans.Sounds.StartLineSound(engine, data, animationName, config.BlinkDuration, config.BlinkIterations, sounds, WildIcons,
				true);
		}
	}
}
