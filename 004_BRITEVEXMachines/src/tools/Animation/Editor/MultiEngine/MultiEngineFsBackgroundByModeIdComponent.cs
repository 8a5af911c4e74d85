/*
 * Names free-spin background states by the response's FreeSpinModeId: mode 2 sends game_bg_2 and
 * reels_bg_2 to the base class's nodes.
 */
using BRITEVEX.Machines.Slots.Games.Common;

namespace BRITEVEX.Machines.Slots.Components.MultiEngine
{
	public class MultiEngineFsBackgroundByModeIdComponent : MultiEngineFreespinsBackgroundComponentV3
	{
		public override void SetFreeSpinBg()
		{
			var activeFields = CurrentResponse.FreeSpinModeId;

			SetActiveState(SlotBgObject, $"game_bg_{activeFields}");
			SetActiveState(ReelBgObject, $"reels_bg_{activeFields}");
		}
	}
}
