/*
 * Shows the free-spin count passed to the constructor and completes when the start node's handler
 * finishes. Complete ignores the processor and just returns Start.
 */
using System.Threading.Tasks;
using Evtero.Scene;
using NewMinigameEngine.Core;
using NewMinigameEngine.Helpers;
using BRITEVEX.Machines.MiniGames.Infra;

namespace BRITEVEX.Machines.MiniGames.MiniGame265.Rounds.Scatter
{
	internal class StartFreeSpinsPopup : SceneBase, ICompletion
	{
		private readonly int _freeSpins;
		private SceneObject _freeSpinsText;
		protected override string ScenePath => "bonus/start_freespins/scene.object";

		public StartFreeSpinsPopup(int freeSpins)
		{
			_freeSpins = freeSpins;
		}

		protected override void OnInitialize()
		{
			_freeSpinsText = Scene.ById("freespin_text");
		}

		/// <summary>
		/// Writes the count into the text node found in OnInitialize, so OnInitialize must run
		/// first.
		/// </summary>
		protected override void Init()
		{
			_freeSpinsText.ChangeText(_freeSpins);
		}

		public Task Start()
		{
			return new StartPopupHandler(Scene, "start").Result;
		}

		public Task Complete(Processor processor)
		{
			return Start();
		}
	}
}
