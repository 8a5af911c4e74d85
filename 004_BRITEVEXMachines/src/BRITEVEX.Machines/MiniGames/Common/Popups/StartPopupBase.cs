using System.Threading.Tasks;
using NewMinigameEngine.Core;
using NewMinigameEngine.Helpers;

namespace BRITEVEX.Machines.MiniGames.Common.Popups
{
	public class StartPopupBase : SceneBase
	{
		private readonly string _startButtonId;
		
		protected override string ScenePath
		{
			get
			{
				return "bonus/intro/scene.object";
			}
		}

		public StartPopupBase(string startButtonId = "btn_start")
		{
			_startButtonId = startButtonId;
		}

		public Task WaitForResult()
		{
			var popupHandler = new StartPopupHandler(Scene, _startButtonId);
			return popupHandler.Result;	
		}
	}
}
