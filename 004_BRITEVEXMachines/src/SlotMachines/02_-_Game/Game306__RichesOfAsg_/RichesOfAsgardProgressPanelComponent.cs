/*
 * Sets up the base progress panel with RichesOfAsgardPanelConstants(3, 1) and extends each
 * treasure animation. Once the base animation finishes, one point-fly object receives
 * PointInvisibleAnimation.
 */
using System.Runtime.CompilerServices;
using Evtero;
using Evtero.Actions;
using Evtero.Ext;
using SYDENOR.Common.Screen;
using BRITEVEX.Machines.Slots.Components.ProgressPanel;

namespace BRITEVEX.Machines.Slots.Games.Game306
{
	internal class RichesOfAsgardProgressPanelComponent : ProgressPanelComponent
	{
		public RichesOfAsgardProgressPanelComponent(MachinesEventAggregator eventAggregator,
			ProgressPaneldBalanceComponent balanceComponent, ScreenController screenController) :
			base(eventAggregator, balanceComponent, new RichesOfAsgardPanelConstants(3, 1), screenController)
		{
		}

		protected override AbstractIntervalAction BuildTreasureAnimation(int treasureIndex, int reel, int line)
		{
			var baseAnimation = base.BuildTreasureAnimation(treasureIndex, reel, line);

			// The index wraps: treasureIndex 5 with 3 point-fly objects picks index 2. An empty
			// _pointsFly list would throw on the modulo.
			return new SeriesAction(baseAnimation, new FuncAction(() => _pointsFly[treasureIndex % _pointsFly.Count].PostStateMachineEvent(_panelConstants.PointInvisibleAnimation), true));
		}
	}
}
