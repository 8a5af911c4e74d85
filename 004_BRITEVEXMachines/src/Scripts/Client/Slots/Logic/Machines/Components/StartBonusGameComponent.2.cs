using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.Components.Composite;

namespace BRITEVEX.Machines.Slots.Components
{
	// The bonus start as one of StartBonusCompositeComponent's handlers: it takes every bonus it is offered (the composite asks it
	// after the promotions' handlers), as its own state machine handlers do.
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
