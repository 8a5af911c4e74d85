/*
 * Round scene loaded from bonus/round0, whose hero action moves hero_head to a state named after
 * the chosen item, then triggers the RT_states animation.
 */
namespace BRITEVEX.Machines.MiniGames.MiniGame45.Rounds
{
	using System.Threading.Tasks;

	using Evtero.Scene;

	using NewMinigameEngine.Helpers;


	internal class DefuseTheBombRound : BaseRound
	{
		private SceneObject _hero;
		private SceneObject _rt;

		protected override string ScenePath
		{
			get { return @"bonus/round0/scene.object"; }
		}


		protected override void OnInitialize()
		{
			base.OnInitialize();

			this._hero = this.Scene.ById<SceneObject>("hero_head");
			this._rt = this.Scene.ById<SceneObject>("RT_states");
		}

		protected override async Task ShowHeroAction(int selectedIndex)
		{
			// State names follow item_N, so selecting index 4 moves the hero to item_4.
			await this._hero.ToStateAsync("item_" + selectedIndex);

			this._rt.ToState("anim");
		}
	}
}
