/*
 * Balance component that deducts the bet and adds experience only for responses whose RespinCount
 * is zero. Every other response passes through without a charge or experience, and all other
 * behaviour is the base BalanceComponent's.
 */
using Evtero;
using ReelsEngine;
using ReelsEngine.Ext;
using ReelsEngine.Pulses;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.Components;
using BRITEVEX.Shared;
using BRITEVEX.Shared.Common.Model;
using BRITEVEX.Shared.Common.Views.Overlays;

namespace BRITEVEX.Machines.Slots.RespinsSlot
{
    internal class RespinsBalanceComponent : BRITEVEX.Machines.Slots.Components.BalanceComponent
	{
		public RespinsBalanceComponent(GameSession gameSession, BetManager betManager,
			UIFactory uiFactory, IOverlayFactory loadingOverlayFactory)
			: base(gameSession, betManager, uiFactory, loadingOverlayFactory)
		{
		}

		protected override void SubstractBet(SpinResponseEx current, SpinResponseEx previous)
		{
			// Example: a response with RespinCount 2 skips the deduction, and the following
			// response with 0 deducts normally.
			if (current.RespinCount == 0)
			{
				base.SubstractBet(current, previous);
			}
		}
		protected override void AddExperience(SpinResponseEx current, SpinResponseEx previous)
		{
			if (current.RespinCount == 0)
			{
				base.AddExperience(current, previous);
			}
		}
	}
}
