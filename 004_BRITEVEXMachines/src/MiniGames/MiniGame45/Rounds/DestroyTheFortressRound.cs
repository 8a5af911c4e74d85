/*
 * A round on the round3 scene whose hero action switches the "hero" object, looked up once at
 * initialization, to a state named after the picked index.
 */
using System;
using Evtero.Scene;
using NewMinigameEngine.Helpers;
using System.Threading.Tasks;

namespace BRITEVEX.Machines.MiniGames.MiniGame45.Rounds
{
	internal class DestroyTheFortressRound : BaseRound
	{
		private SceneObject _hero;

		protected override string ScenePath
		{
			get { return "bonus/round3/scene.object"; }
		}

		protected override void OnInitialize()
		{
			base.OnInitialize();
			_hero = Scene.ById("hero");
		}

		protected override async Task ShowHeroAction(int selectedIndex)
		{
			// For example, index 2 awaits the state "item_2".
			await _hero.ToStateAsync($"item_{selectedIndex}");
		}
	}
}
