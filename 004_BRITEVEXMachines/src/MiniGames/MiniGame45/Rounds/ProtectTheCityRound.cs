/*
 * A round on the round1 scene that adds an ice animation to the hero action and a "picks" label
 * placed over the item that awarded picks. The label's position comes from the selected object on
 * a live pick, from the restored selection on Restore, and from the first Picks result at the
 * finish. Each override then hands control to the base round.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Evtero.Scene;
using NewMinigameEngine.Helpers;
using NewMinigameEngine.Core;

namespace BRITEVEX.Machines.MiniGames.MiniGame45.Rounds
{
	internal class ProtectTheCityRound : BaseRound
	{
		private SceneObject _hero;
		private SceneObject _ice;
		private SceneObject _rt;
		private SceneObject _picks;

		protected override string ScenePath
		{
			get { return "bonus/round1/scene.object"; }
		}

		protected override void OnInitialize()
		{
			base.OnInitialize();
			_hero = Scene.ById("hero");
			_ice = Scene.ById("ice");
			_rt = Scene.ById("rt_stm");
			_picks = Scene.ById("picks");
		}

		protected override async Task ShowHeroAction(int selectedIndex)
		{
			// Attack is set without awaiting, so it plays while the ice moves; the hero returns to
			// default only after the ice state completes.
			_hero.ToState("attack");
			await _ice.ToStateAsync($"item_{selectedIndex}");
			_hero.ToState("default");
		}

		protected override Task ProcessPicks(RoundDto dto, SceneObject selectedObject)
		{
			_picks.Model.Position = selectedObject.Model.Position;
			_picks.ChangeText(dto.RoundResult.Value);
			_picks.ToState("win");

			_rt.ToState("anim");
			return base.ProcessPicks(dto, selectedObject);
		}

		protected override Task ProcessWinPoints(RoundDto dto, SceneObject selectedObject)
		{
			_rt.ToState("anim");
			return base.ProcessWinPoints(dto, selectedObject);
		}

		public override Task Restore(RestoreDto dto)
		{
			var picksResult = dto.RestoredResults.FirstOrDefault(p => p.WinType == WinType.Picks);

			// Only a positive restored picks value brings the label back.
			if (picksResult.Value > 0)
			{
				_picks.Model.Position = _items[picksResult.Selection].Model.Position;
				_picks.ChangeText(picksResult.Value);
				_picks.ToState("win");
			}

			return base.Restore(dto);
		}

		protected override Task ShowFinishAnimation(RoundDto dto)
		{
			// First throws if no result has WinType Picks. That entry's index in AllResults is
			// also the item index: a Picks entry at AllResults[2] places the label over _items[2].
			var winResult = Array.IndexOf(dto.AllResults, dto.AllResults.First(p => p.WinType == WinType.Picks));
			_picks.Model.Position = _items[winResult].Model.Position;
			_picks.ChangeText(dto.AllResults[winResult].Value);
			_picks.ToState("dim", "default");

			return base.ShowFinishAnimation(dto);
		}
	}
}
