/*
 * Intro popup scene, by default the standard bonus intro scene with a start button. WaitForResult
 * returns the task of a StartPopupHandler bound to the start button id on this scene.
 */
using System.Threading.Tasks;
using NewMinigameEngine.Core;
using NewMinigameEngine.Helpers;

namespace BRITEVEX.Machines.MiniGames.Common.Popups
{
	public class StartPopupBase : SceneBase
	{
		private readonly string _startButtonId;
		private readonly string _scenePath;
		
		protected override string ScenePath
		{
			get
			{
				return _scenePath;
			}
		}

		public StartPopupBase(string startButtonId = "btn_start")
			: this(startButtonId, "bonus/intro/scene.object")
		{
		}

		public StartPopupBase(string startButtonId, string scenePath)
		{
			_startButtonId = startButtonId;
			_scenePath = scenePath;
		}

		public Task WaitForResult()
		{
			var popupHandler = new StartPopupHandler(Scene, _startButtonId);
			return popupHandler.Result;	
		}
	}
}
