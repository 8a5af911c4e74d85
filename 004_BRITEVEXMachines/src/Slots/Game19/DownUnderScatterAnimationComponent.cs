/*
 * Builds the scatter win presentation for this game as a series of two steps. The first step stops
 * the start-spin sounds of both the regular and free-spin sound models. The second step is the
 * line and scatter animation built by the game's own action plan builder. The "sound_bg" scene
 * object is found in the environment sounds and attached to the tickable object, then passed along
 * to be signalled during playback.
 */
using ReelsEngine;
using Evtero;
using Evtero.Actions;
using Evtero.Scene;
using ReelsEngine.BaseGame.ReelNetAPI;
using BRITEVEX.Machines.Slots.Components;
using BRITEVEX.Machines.Slots.Components.Animations;
using static BRITEVEX.Machines.Slots.Games.Common.RegularWildActionPlans;
using BRITEVEX.Machines.Networking.Model;


namespace BRITEVEX.Machines.Slots.Games.Game19
{
    class DownUnderScatterAnimationComponent : ScatterAnimationComponent
    {
        protected override AbstractIntervalAction BuildScatterLineAnimation (ReelsEngine.BaseGame.BaseActionPlanBuilder apb, SpinResponseEx response)
        {
			var scatterBgSound = GameEnvironment.Sounds.FindById<SceneObject>((FastString)"sound_bg");
			// Attaching happens when the plan is built, before any step of the series runs.
			GameEnvironment.TickableObject.AddChild(scatterBgSound);

			return new SeriesAction (
					new FuncAction( () =>
						{
							// These stops run when the series plays, not when it is built.
							if (GameEnvironment.Sounds != null)
		                    {
		                        GameEnvironment.RegularSpinSoundModel.GetStartSpinSound().Stop();
		                        GameEnvironment.FreeSpinSoundModel.GetStartSpinSound().Stop();
		                    }
						}
							
					),
					((DownUnderActionPlanBuiler)apb).BuildScatterLineAnimation(response.WinLines, response.ViewReels, GetRegularSpinConfig(),  GameEnvironment.GameConfig.AnticipationConfig, GetRegularSoundModel(), scatterBgSound ));
        }
    }
}
