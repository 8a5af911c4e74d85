using System.Threading;
using System.Threading.Tasks;

namespace BRITEVEX.LeftSideBar
{
	/// <summary>
	/// Структура, храняция в себе коллбек о появлении панели, а также действие, которое необходимо выполнить.
	/// </summary>
	public class ShowMeModel
	{
		public readonly System.Action PanelShownAction; 
		public readonly System.Func<Task> PanelTask;
		public readonly CancellationToken SwitchBackToken;
		public readonly LeftPanelType BlockedPanelType;
		public readonly bool SwitchBack;
		
		public ShowMeModel(System.Action panelShownAction, System.Func<Task> task, LeftPanelType blockedPanelType, bool switchBack, CancellationToken switchBackToken) 
		{
			PanelShownAction = panelShownAction;
			PanelTask = task;
			SwitchBackToken = switchBackToken;
			BlockedPanelType = blockedPanelType;
			SwitchBack = switchBack;
		}
	}
}
