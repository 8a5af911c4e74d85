/*
 * Plays a transition popup. OnInitialize finds the transition node, and WaitForResult resets it to
 * default before it awaits the show state, so each call replays the animation from its start.
 */
using System.Threading.Tasks;
using Evtero;
using Evtero.Scene;
using NewMinigameEngine.Core;
using NewMinigameEngine.Helpers;
using BRITEVEX.Machines.MiniGames.MiniGame330;
using BRITEVEX.Machines.MiniGames.MiniGame330.Rounds;

// ReSharper disable once CheckNamespace
namespace BRITEVEX.Machines.MiniGames.MiniGame328.Rounds
{
	class TransitionRound : BasePopup
	{
		private SceneObject _transition;

		protected override string ScenePath
		{
			get { return "bonus/transition/scene.object"; }
		}

		protected override void OnInitialize()
		{
			_transition = Scene.BFSearch<SceneObject>("transition");
		}

		public async override Task WaitForResult()
		{
			// Without this reset, a node already in the show state might not animate again.
			_transition.ToState("default");
			await _transition.ToStateAsync("show");
		}
	}
}
