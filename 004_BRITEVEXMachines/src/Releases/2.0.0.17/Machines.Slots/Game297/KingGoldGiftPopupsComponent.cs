/*
 * Shows the gift spins left popup once per spin and resumes the state machine after it completes.
 * When the last reel shows the wild icon, it is shown as the begin gift spins state exits.
 * Otherwise the overridden OnBeginGiftSpins shows it. The flag, cleared on each new request, keeps
 * the second path from showing the popup again.
 */
namespace BRITEVEX.Machines.Slots.Games.Game297
{
	using ReelsEngine.BaseGame.StateMachine.States;

	using BRITEVEX.Machines.Networking.Model;
	using BRITEVEX.Machines.Slots.Components.PopupsComponents;
	using BRITEVEX.Shared;
	using BRITEVEX.Shared.Common.Views.Overlays;


	internal class KingGoldGiftPopupsComponent : GiftPopupsComponent
	{
		private bool _wasPopupShown;

		public KingGoldGiftPopupsComponent(
			UIFactory uiFactory, IOverlayFactory loadingOverlayFactory, CommandFactory commandFactory)
			: base(uiFactory, loadingOverlayFactory, commandFactory)
		{
		}

		protected override void OnStart()
		{
			base.OnStart();

			StateMachine.MakeRequest.Entering += () => { _wasPopupShown = false; };
			StateMachine.BeginGiftSpins.ParamedExited += OnEndFreeSpins;
		}

		protected override void OnStop()
		{
			base.OnStop();
			StateMachine.BeginGiftSpins.ParamedExited -= OnEndFreeSpins;
		}

		private async void OnEndFreeSpins(SpinResponseEx current, SpinResponseEx previous)
		{
			if (KingGoldHelper.GetWildFeatureIndex(current.ViewReels, Params.WildIcons) >= 0 && !_wasPopupShown)
			{
				// Setting the flag before the await means a path entered while the popup is open
				// finds it set and does not show a second popup.
				_wasPopupShown = true;
				await ShowGiftSpinsLeftPopup(current.GiftFreeSpins);
				StateMachine.Resume();
			}
		}

		protected override async void OnBeginGiftSpins(SpinResponseEx current, SpinResponseEx previous)
		{
			if (!_wasPopupShown)
			{
				_wasPopupShown = true;
				await ShowGiftSpinsLeftPopup(current.GiftFreeSpins);
				StateMachine.Resume();
			}
		}
	}
}
