namespace BRITEVEX.Machines.Slots.Games.Game306
{
	using Machines.Networking.Model;
	using Machines.UI;
	using SYDENOR.Common.SocialNetwork;
	using SYDENOR.Common.UI;
	using Shared;
	using Shared.Common.Model;
	using Shared.Common.Views.Overlays;
	using Slots.Components.PopupsComponents;

	/// <summary>
	/// The riches of asgard end freespin popup component.
	/// </summary>
	internal class RichesOfAsgardEndFreespinPopupComponent : EndFreespinPopupComponent
	{
		#region Fields

		/// <summary>
		/// The _machines ui factory.
		/// </summary>
		private readonly MachinesUIFactory _machinesUiFactory;

		#endregion

		#region Constructors and Destructors

		/// <summary>
		/// Initializes a new instance of the <see cref="RichesOfAsgardEndFreespinPopupComponent"/> class.
		/// </summary>
		/// <param name="gameSession">
		/// The session.
		/// </param>
		/// <param name="controllerFactory">
		/// The controller factory.
		/// </param>
		/// <param name="uiFactory">
		/// The ui factory.
		/// </param>
		/// <param name="commandFactory">
		/// The command factory.
		/// </param>
		/// <param name="machinesUiFactory">
		/// The machines ui factory.
		/// </param>
		/// <param name="loadingOverlayFactory">
		/// The loadingOverlayFactory factory.
		/// </param>
		/// <param name="machinesEventAggregator">
		/// The machinesEventAggregator aggregator.
		/// </param>
		/// <param name="megaWinComponent">
		/// The mega win component.
		/// </param>
		/// <param name="socialNetwork">
		/// The social Network.
		/// </param>
		public RichesOfAsgardEndFreespinPopupComponent(
			GameSession gameSession,
			ControllerFactory controllerFactory,
			UIFactory uiFactory,
			CommandFactory commandFactory,
			MachinesUIFactory machinesUiFactory,
			IOverlayFactory loadingOverlayFactory,
			MachinesEventAggregator machinesEventAggregator,
			BRITEVEX.Machines.Slots.Components.PopupsComponents.LobbyPopups.MegaWinPopupComponent megaWinComponent,
			ISocialNetwork socialNetwork)
			: base(
				gameSession,
				controllerFactory,
				uiFactory,
				commandFactory,
				machinesUiFactory,
				loadingOverlayFactory,
				machinesEventAggregator,
				megaWinComponent,
				socialNetwork)
		{
			this._machinesUiFactory = machinesUiFactory;
		}

		#endregion

		#region Methods

		/// <summary>
		/// The create popup.
		/// </summary>
		/// <param name="current">
		/// The current.
		/// </param>
		/// <returns>
		/// The <see cref="Popup"/>.
		/// </returns>
		protected override Popup<Evtero.Unit> CreatePopup(SpinResponseEx current)
		{
			return this._machinesUiFactory
				.CreateAndInitialize<RichesOfAsgardEndFreeSpinPopup>(this.ResourceManager)
				.WithTotalWin(current.FreeSpinsAmount)
				.WithSpinsWin(current.TotalFreeSpins);
		}

		#endregion
	}
}
