/*
 * Names free-spin background states after the active game fields read from the response's
 * GAME_FIELDS_FEATURE state.
 */
using System.Linq;
using Evtero.Json;
using Newtonsoft.Json.Linq;
using BRITEVEX.Machines.Networking.Model;

namespace BRITEVEX.Machines.Slots.Components.MultiEngine
{
	public class MultiEngineFreespinsBackgroundByFeatureStateComponent : MultiEngineFreespinsBackgroundComponentV3
	{
		public override void SetFreeSpinBg()
		{
			// The GAME_FIELDS value is a JSON int array, so [1,0,1] yields game_bg_1_0_1 and
			// reels_bg_1_0_1. First throws if no such value exists.
			var jobjResult = JsonDeserializer.Deserialize<JArray>(CurrentResponse.GetFeatureState("GAME_FIELDS_FEATURE").Values.First(c => c.name == "GAME_FIELDS").value);
			var lst = jobjResult.Select(x => x.Value<int>());

			string strActiveFields = string.Join("_", lst);

			SetActiveState(SlotBgObject, $"game_bg_{strActiveFields}");
			SetActiveState(ReelBgObject, $"reels_bg_{strActiveFields}");
		}
	}
}
