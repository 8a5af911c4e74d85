/*
 * Replaces the base anticipator factory with two animated-transition activators, one for the
 * foreground container and one for the background, combined into one. On start each activator is
 * subscribed to the reel stopped, reel accelerated and immediate stop events, and on stop these
 * are removed. This OnStart and OnStop do not call the base versions, so the base free-spins
 * subscriptions are not made for this component.
 */
using System.Collections.Generic;
using Evtero.Scene;
using ReelsEngine;
using BRITEVEX.Machines.Slots.Components.Infra.ReelsEngine;

namespace BRITEVEX.Machines.Slots.Components
{
		internal class AnimatedTransitionsAnticipatorActivatorComponent : AnticipatorActivatorComponent
		{
				/// <summary>
				/// The factory fills this list: index 0 is the foreground activator and index 1 the
				/// background. OnStart and OnStop loop over the list, so the factory must have run
				/// before OnStart. A second factory call would add more entries, while the
				/// composite uses only the first two.
				/// </summary>
				protected readonly List<AnimatedTransitionsAnticipatorActivator> Activators = new List<AnimatedTransitionsAnticipatorActivator>();

				protected override IReelAnimationActivator CreateAnticipatorActivator(SceneObject rootScene)
				{
						// Both activators share one naming convention built from the configured
						// anticipation icons.
						AnimatedTransitionsNameConvention convention = new AnimatedTransitionsNameConvention(GameEnvironment.GameConfig.AnticipationConfig.AnticipationIcons);

						AnticipatorsContainer = rootScene.BFSearch<SceneObject>("anticipators");
						AnticipatorsBgContainer = rootScene.BFSearch<SceneObject>("anticipators_bg");
						Activators.Add(new AnimatedTransitionsAnticipatorActivator(AnticipatorsContainer, Params.SlotColumns, convention));
						Activators.Add(new AnimatedTransitionsAnticipatorActivator(AnticipatorsBgContainer, Params.SlotColumns, convention));
						return new CompositeReelAnimationActivator(Activators[0], Activators[1]);
				}

				protected override void OnStart()
				{
						foreach (var animatedTransitionsAnticipatorActivator in Activators)
						{
							// Each activator hears reel stops and accelerations directly, so the
							// state it keeps about which reels are active follows the engine.
							GameEnvironment.ReelEngine.ReelStoped += animatedTransitionsAnticipatorActivator.SetActivatedReel;
							GameEnvironment.ReelEngine.ReelAccelerated += animatedTransitionsAnticipatorActivator.ResetActivatedReels;
							StateMachine.ImmediatelyStop.Entered += animatedTransitionsAnticipatorActivator.SetImmediatelyStop;
						}
				}

				protected override void OnStop()
				{
						foreach (var animatedTransitionsAnticipatorActivator in Activators)
						{
								// These removals mirror OnStart one for one, so a stop followed by
								// a start does not double the handlers.
								GameEnvironment.ReelEngine.ReelStoped -= animatedTransitionsAnticipatorActivator.SetActivatedReel;
								GameEnvironment.ReelEngine.ReelAccelerated -= animatedTransitionsAnticipatorActivator.ResetActivatedReels;
								StateMachine.ImmediatelyStop.Entered -= animatedTransitionsAnticipatorActivator.SetImmediatelyStop;
						}
				}
		}
}
