/*
 * Uses BaseRound's behavior unchanged and only sets the scene it loads, the round2 scene, and how
 * many items it selects, ten.
 */
using Evtero;
using Evtero.Events;
using Evtero.Input;
using Evtero.Scene;
using Evtero.SceneV2.Widgets;
using NewMinigameEngine.Core;
using NewMinigameEngine.Selections;
using NewMinigameEngine.Helpers;
using BRITEVEX.Machines.MiniGames.Infra;
using BRITEVEX.Shared.API.Model.BaseGameNre;
using BRITEVEX.Shared.API.Model.GameNRE;

// ReSharper disable once CheckNamespace
namespace BRITEVEX.Machines.MiniGames.MiniGame328.Rounds
{
	class DrinksRound : BaseRound
	{
		protected override string ScenePath
		{
			get { return "bonus/round2/scene.object"; }
		}

		protected override int ItemsCount
		{
			get { return 10; }
		}
	}
}
