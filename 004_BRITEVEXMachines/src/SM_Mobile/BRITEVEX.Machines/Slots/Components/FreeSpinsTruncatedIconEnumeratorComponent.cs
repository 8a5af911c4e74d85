/*
 * Switches the icon enumerator's reel strips between the regular set and the free-spin set taken
 * from the start-game response. The free-spin set is applied when the slot state enters general
 * free spins, and the regular set when it leaves them. Both lists are captured once at
 * initialisation; subclasses can supply other lists by overriding the two getters.
 */
using System.Collections.Generic;
using Evtero.Ext;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.Components.IconEnumerators;

namespace BRITEVEX.Machines.Slots.Components
{
    public class FreeSpinsTruncatedIconEnumeratorComponent : IconEnumeratorComponent
    {
	    protected List<List<int>> _regularSpinReels;
		protected List<List<int>> _freeSpinReels;

		protected override void OnInitialize()
		{
			base.OnInitialize();
			_regularSpinReels = GetRegularSpinReels();
			_freeSpinReels = GetFreeSpinReels();
		}

		protected virtual List<List<int>> GetRegularSpinReels()
		{
			return StartGameResponse.SpinedReels;
		}

		protected virtual List<List<int>> GetFreeSpinReels()
		{
			return StartGameResponse.FreeSpinsReels;
		}

		protected override void OnStart()
		{
			GameEnvironment.SlotState.StartGeneralFreeSpins += SetFreeSpinReels;
			GameEnvironment.SlotState.StopGeneralFreeSpins += SetRegularSpinReels;
		}

		protected override void OnStop()
		{
			GameEnvironment.SlotState.StartGeneralFreeSpins -= SetFreeSpinReels;
			GameEnvironment.SlotState.StopGeneralFreeSpins -= SetRegularSpinReels;
		}

		protected void SetFreeSpinReels(SpinResponseEx spinResponseEx)
		{
			// The response argument is ignored; only the transition matters.
			GameEnvironment.IconEnumerator.SetSpinedReels(_freeSpinReels);
		}

		protected void SetRegularSpinReels(SpinResponseEx spinResponseEx)
		{
			GameEnvironment.IconEnumerator.SetSpinedReels(_regularSpinReels);
		}
    }
}
