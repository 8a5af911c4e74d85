/*
 * Implements the bonus-start handler by forwarding entry and recovery to the component and always
 * reporting success. Recovery also passes the current response and the overlay and UI factories.
 */
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.Components.Composite;

namespace BRITEVEX.Machines.Slots.Components
{
	public partial class StartBonusGameComponent : IStartBonusGameHandler
	{
		public bool HandleBonusEntered(SpinResponseEx current, SpinResponseEx previous)
		{
			OnBonusEntered();
			return true;
		}

		public bool HandleBonusRecoveryEntered(SpinResponseEx current, SpinResponseEx previous)
		{
			OnBonusRecovery(_loadingOverlayFactory, _uiFactory, current);
			return true;
		}
	}
}
