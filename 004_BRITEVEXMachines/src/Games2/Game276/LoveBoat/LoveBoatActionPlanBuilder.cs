/*
 * Wraps both regular and anticipated stop plans in one sequence. The sequence subscribes to
 * ReelStoped, runs the stop action, waits on a shared WaitAction until reel index 3 reports
 * stopped, then unsubscribes and fades the spin-start sound. The fade therefore starts only after
 * that reel stops.
 */
using System.Collections.Generic;
using Evtero.Actions;
using ReelsEngine;
using ReelsEngine.BaseGame;
using ReelsEngine.Lines;
using ReelsEngine.ReelsSceneObjects;
using ReelsEngine.BaseGame.Config;
using BRITEVEX.Machines.Slots.Common.Sounds;
using BRITEVEX.Machines.Slots.Games.Common;
using FastString = Evtero.FastString;

namespace BRITEVEX.Machines.Slots.Games.Game276
{
	internal class LoveBoatActionPlanBuilder : RegularWildActionPlanBuilder
	{
		private const int FadeReel = 3;
		/// <summary>
		/// One wait action is shared by every plan this builder makes.
		/// </summary>
		private readonly WaitAction _waitAction = new WaitAction {Skip = false};
		public LoveBoatActionPlanBuilder(ReelEngine engine, ILineModel lineModel, IReelsLinesObject lineRenderer, FastString animationName,
			IReelAnimationActivator anticipatorActivator, IReelAnimationActivator wildActivator,
			IReelAnimationActivator featureActivator,
			List<int> wildIcons, List<int> scatterIcons, IWildEnumerator wildEnumerator)
			: base(engine, lineModel, lineRenderer, animationName, anticipatorActivator, wildActivator, featureActivator, wildIcons, scatterIcons, wildEnumerator)
		{
		}

		public override AbstractIntervalAction BuildStopRegularSpinPlan(List<List<int>> viewReels, ISpinConfig config, IReelSoundModel sounds)
		{
			return BuildStopSpinPlan(ActionPlans.Spin.RegularSpinStop(engine, config.SpinStopDelay, viewReels, sounds), sounds);
		}

		public override AbstractIntervalAction BuildStopAnticipatedSpinPlan(List<List<int>> viewReels, IAnticipationConfig config, ISpinConfig spinConfig, IReelSoundModel sounds)
		{
			return BuildStopSpinPlan(ActionPlans.Spin.AnticipationSpinStop(engine, viewReels, config, spinConfig, anticipatorActivator, sounds), sounds);
		}

		private AbstractIntervalAction BuildStopSpinPlan(AbstractIntervalAction spinStopAction, IReelSoundModel sounds)
		{
			// Reset here because the previous stop left Skip true, which would let this plan pass
			// the wait at once.
			_waitAction.Skip = false;
			return new SequenceAction(new List<AbstractIntervalAction>
			{
				new FuncAction(() =>
				{
					// Subscribing happens when the sequence runs, not when the plan is built, so
					// only this stop's reels are seen.
					engine.ReelStoped += OnReelStoped;
				}, true), 
				spinStopAction,
				_waitAction,
				new FuncAction(() =>
				{
					engine.ReelStoped -= OnReelStoped;
				}, true),
				ActionPlans.Sounds.FadeStop(sounds.GetStartSpinSound())
			}, true);
		}

		/// <summary>
		/// Only reel index 3 sets Skip, which lets the sequence move past the wait to unsubscribe
		/// and fade.
		/// </summary>
		private void OnReelStoped(int reel)
		{
			if (reel == FadeReel)
			{
				_waitAction.Skip = true;
			}
		}
		
	}
}
