/*
 * Drives the fullscreen and reels_bg nodes between regular and free-spin states, whose numeric ids
 * come from StateNames. InitData or SetStates must fill StateNames before OnInitialize, which
 * throws otherwise. Subclasses reuse SetActiveState and the two node fields.
 */
using System;
using System.Collections.Generic;
using JsonParser.Implementation;
using Evtero.Events;
using Evtero.Scene.V3;
using BRITEVEX.Machines.Slots.Games.Common;

namespace BRITEVEX.Machines.Slots.Components.MultiEngine
{
	public class MultiEngineFreespinsBackgroundComponentV3 : FreeSpinsBackgroundComponent
	{
		protected Dictionary<string, int> StateNames;

		protected override void OnInitialize()
		{
			if (StateNames != null)
			{
				SlotBgObject = GameEnvironment.RootScene.FindById<ControlNode>("fullscreen");
				ReelBgObject = GameEnvironment.RootScene.FindById<ControlNode>("reels_bg");
			}
			else
			{
				throw new ArgumentException("_stateNames can not be null");
			}
		}

		public void SetStates(Dictionary<string, int> states)
		{
			StateNames = states;
		}

		protected override void SetRegularSpinBg()
		{
			// With StateNames["regular"] = 1 this sends game_bg_1 and reels_bg_1. A missing key
			// throws KeyNotFoundException.
			SetActiveState(SlotBgObject, $"game_bg_{StateNames["regular"]}");
			SetActiveState(ReelBgObject, $"reels_bg_{StateNames["regular"]}");
		}

		public override void SetFreeSpinBg()
		{
			SetActiveState(SlotBgObject,$"game_bg_{StateNames["freespins"]}");
			SetActiveState(ReelBgObject, $"reels_bg_{StateNames["freespins"]}");
		}

		protected void SetActiveState(ControlNode component, string name)
		{
			// A null node, such as one not found in the scene, is skipped.
			if (component != null)
				component.StateMachine.SendEvent(new ParamEvent<string>(name));
		}

		public override void InitData(Dictionary<string, object> data)
		{
			// Without a stateNames entry the shared CommonConstants defaults are used. Otherwise
			// the entry's text is parsed as a JSON object mapping names to ints.
			if (!data.ContainsKey("stateNames"))
			{
				SetStates(CommonConstants.FreespinsElementsStateNames);
			}
			else
			{
				StateNames = JsonConvert.DeserializeObject<Dictionary<string, int>>(data["stateNames"].ToString());
			}
		}
	}
}
