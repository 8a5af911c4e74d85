/*
 * A round on the round2 scene where the hero action sets the "fire_ball" object to the chosen
 * item's state, awaits the "women" object's "shoot" state, and then returns it to "default".
 */
using System.Threading.Tasks;
using Evtero.Scene;
using NewMinigameEngine.Core;
using NewMinigameEngine.Helpers;

namespace BRITEVEX.Machines.MiniGames.MiniGame45.Rounds
{
	internal class SaveTheBridgeRound : BaseRound
	{
		private SceneObject _hero;
		private SceneObject _fire;

		protected override string ScenePath
		{
			get { return "bonus/round2/scene.object"; }
		}

		protected override void OnInitialize()
		{
			base.OnInitialize();
			_hero = Scene.ById("women");
			_fire = Scene.ById("fire_ball");
		}

		protected override async Task ShowHeroAction(int selectedIndex)
		{
			_fire.ToState($"item_{selectedIndex}");
			await _hero.ToStateAsync("shoot");
			_hero.ToState("default");
		}
	}
}
