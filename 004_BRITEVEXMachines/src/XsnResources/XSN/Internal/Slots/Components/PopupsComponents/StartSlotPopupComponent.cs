/*
 * Shows the start-slot popup once, when the slot's state machine finishes its init-to-idle
 * transition. If bonus recovery is entered first, both handlers are removed and the popup is never
 * shown.
 */
namespace BRITEVEX.Machines.Slots.Components.PopupsComponents
{
	using System;
	using SYDENOR.Common.UI;
	using BRITEVEX.Machines;
	using BRITEVEX.Machines.UI;
	using BRITEVEX.Machines.UI.Popups;
	using BRITEVEX.Shared.Common.Views.Overlays;
	using BRITEVEX.Shared;
	
	public class StartSlotPopupComponent:SlotComponentBase
	{
		private readonly IOverlayFactory _loadingOverlayFactory;
		private readonly MachinesUIFactory _uiFactory;
		
		public StartSlotPopupComponent( IOverlayFactory loadingOverlayFactory, MachinesUIFactory uiFactory )
		{
			_loadingOverlayFactory = loadingOverlayFactory;
			_uiFactory = uiFactory;
		}
		
		protected override void OnInitialize()
		{
			SetViewContext( GameViewContext );
			StateMachine.InitToIdle.Finished += OnSlotStart;
			StateMachine.BonusRecovery.Entering += OnBonusRecovery;
		}
		
		private void OnBonusRecovery()
		{
			Unsubscribe();
		}
		
		/// <summary>
		/// Handlers are removed before the await, so a second InitToIdle finish cannot open another
		/// popup while this one is showing.
		/// </summary>
		private async void OnSlotStart()
		{
			Unsubscribe();
			await this.CreateAndShowPopup( _loadingOverlayFactory, () => { return _uiFactory.CreateAndInitialize<StartSlotPopup>( ResourceManager ); } );
		}
		
		private void Unsubscribe()
		{
			StateMachine.InitToIdle.Finished -= OnSlotStart;
			StateMachine.BonusRecovery.Entering -= OnBonusRecovery;
		}
	}
}
