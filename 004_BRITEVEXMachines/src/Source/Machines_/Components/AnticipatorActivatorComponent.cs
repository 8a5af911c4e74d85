/*
 * Creates the reel anticipator activator during initialization and stores it in GameEnvironment
 * for the stop actions to use. The foreground and background anticipator containers are found by a
 * breadth-first name search from the root scene. While the begin-free-spins state is active, both
 * containers are added under the tickable object; they are removed again on exit. Subscriptions
 * are made on start and removed on stop.
 */
using Evtero;
using Evtero.Scene;
using ReelsEngine;
using BRITEVEX.Machines.Slots.Components.Infra.ReelsEngine;

namespace BRITEVEX.Machines.Slots.Components
{
		public class AnticipatorActivatorComponent : SlotComponentBase
		{
				protected SceneObject AnticipatorsContainer;
				protected SceneObject AnticipatorsBgContainer;

				protected override void OnInitialize()
				{
						// This runs at initialization, before OnStart, so the containers are set
						// before any free-spins handler can use them.
						GameEnvironment.AnticipatorActivator = CreateAnticipatorActivator(GameEnvironment.RootScene);
				}

				protected override void OnStart()
				{
						StateMachine.BeginFreeSpins.Entered += BeginFreeSpinsOnEntered;
						StateMachine.BeginFreeSpins.Exited += BeginFreeSpinsOnExited;
				}

				protected override void OnStop()
				{
						StateMachine.BeginFreeSpins.Entered -= BeginFreeSpinsOnEntered;
						StateMachine.BeginFreeSpins.Exited -= BeginFreeSpinsOnExited;
				}

				/// <summary>
				/// Subclasses override this to supply another activator; it must also set both
				/// container fields, which the free-spins handlers use.
				/// </summary>
				protected virtual IReelAnimationActivator CreateAnticipatorActivator(SceneObject rootScene)
				{
						AnimationNameConvention prefix = new AnimationNameConvention(GameEnvironment.GameConfig.AnticipationConfig.AnticipationIcons);

						AnticipatorsContainer = rootScene.BFSearch<SceneObject>("anticipators");
						AnticipatorsBgContainer = rootScene.BFSearch<SceneObject>("anticipators_bg");
						return new CompositeReelAnimationActivator(
								new AnticipatorActivator(AnticipatorsContainer, Params.SlotColumns, prefix),
								new AnticipatorActivator(AnticipatorsBgContainer, Params.SlotColumns, prefix));
				}

				protected virtual void BeginFreeSpinsOnEntered()
				{
						// Adding both containers under the tickable object lets them be updated
						// during free spins.
						GameEnvironment.TickableObject.AddChild(AnticipatorsContainer);
						GameEnvironment.TickableObject.AddChild(AnticipatorsBgContainer);
				}

				protected virtual void BeginFreeSpinsOnExited()
				{
						// Removes exactly the two containers added on entry, so entry and exit
						// stay balanced.
						GameEnvironment.TickableObject.RemoveChild(AnticipatorsContainer);
						GameEnvironment.TickableObject.RemoveChild(AnticipatorsBgContainer);
				}
		}
}
