/*
 * Returns the wild icon info of the game state machine's current response, or null when there is
 * no current response, in which case the action plan builder adds no wild steps.
 */
using BRITEVEX.Machines.Slots.Components;
using BRITEVEX.Machines.Slots.Games.Common;
using BRITEVEX.Shared.API.Model.GameNRE;
using BRITEVEX.Machines.Networking.Model;
using NreWildIconInfo = BRITEVEX.GameNRE.Model.NreWildIconInfo;

namespace BRITEVEX.Machines.Slots.Games.Game330
{
    internal class WildPizzeriaWildIconInfoComponent : SlotComponentBase
    {
        public NreWildIconInfo GetWildIconInfo()
        {
			SpinResponseEx response = GameEnvironment.GameStateMachine.MakeRequest.CurrentResponse;
			return response == null ? null : response.WildIconInfo;
        }
    }
}
