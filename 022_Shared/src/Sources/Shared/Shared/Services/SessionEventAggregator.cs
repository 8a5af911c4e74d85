/*
 * Publishes session-wide events as Rx subjects that other code both pushes values into and
 * subscribes to. For level-ups, logins, registrations, purchases, recovered purchases and loyalty
 * status changes, the constructor also builds a companion observable through
 * CreateConnectedReplay. Sharing, game unlocks and gift collection have only the plain subject.
 * Machine loading uses an EventSource instead of a subject.
 */
using System.Diagnostics;
using System.Reactive.Subjects;
using BRITEVEX.Shared.Common.Model;
using BRITEVEX.Shared.Gifts.Model;
using BRITEVEX.Shared.Gifts.Model.Sharings;
using BRITEVEX.Shared.Payments.Model;
using BRITEVEX.Shared.Payments.Service;
using BRITEVEX.Shared.Loyalty;

namespace BRITEVEX.Shared
{
	using System;


	public partial class SessionEventAggregator : EventAggregatorBase
	{
		#region Events

		public readonly ISubject<GameSession> UserLoggedIn = new Subject<GameSession>();
		public readonly IObservable<GameSession> UserLoggedInReplay;

		public readonly ISubject<LoginMode> UserRegistered = new Subject<LoginMode>();
		public readonly IObservable<LoginMode> UserRegisteredReplay;

		public readonly ISubject<long> LevelUp = new Subject<long>();
		public readonly IObservable<long> LevelUpReplay;

		public readonly ISubject<SharingEvent> FacebookSharing = new Subject<SharingEvent>();

		public readonly ISubject<int[]> NewGameUnlocked = new Subject<int[]>();

		public readonly ISubject<GiftModel[]> GiftsCollected = new Subject<GiftModel[]>();

		/// <summary>
		/// Each value pairs the payment with its transaction status response.
		/// </summary>
		public readonly ISubject<Tuple<IPayment, TransactionStatusResponse>> Purchased = new Subject<Tuple<IPayment, TransactionStatusResponse>>();
		public readonly IObservable<Tuple<IPayment, TransactionStatusResponse>> PurchasedReplay;

		public readonly ISubject<Tuple<IPayment, TransactionStatusResponse>> PurchaseRecovered = new Subject<Tuple<IPayment, TransactionStatusResponse>>();
		public readonly IObservable<Tuple<IPayment, TransactionStatusResponse>> PurchaseRecoveredReplay;

		/// <summary>
		/// Each value carries two LoyaltyStatus values.
		/// </summary>
		public readonly ISubject<Tuple<LoyaltyStatus, LoyaltyStatus>> StatusChanged = new Subject<Tuple<LoyaltyStatus, LoyaltyStatus>>();
		public readonly IObservable<Tuple<LoyaltyStatus, LoyaltyStatus>> StatusChangedReplay;

		public readonly Core.Events.EventSource<BRITEVEX.Games.API.Model.GameIconViewModel> MachineLoadingStarts = new Core.Events.EventSource<BRITEVEX.Games.API.Model.GameIconViewModel>();
		
	    #endregion

        #region Constructor

	    /// <summary>
	    /// The replay fields are readonly, so they can be assigned only here, each from its
	    /// matching subject.
	    /// </summary>
	    public SessionEventAggregator()
		{
			LevelUpReplay = CreateConnectedReplay(LevelUp);
			UserLoggedInReplay = CreateConnectedReplay(UserLoggedIn);
			UserRegisteredReplay = CreateConnectedReplay(UserRegistered);

			PurchasedReplay = CreateConnectedReplay(Purchased);
			PurchaseRecoveredReplay = CreateConnectedReplay(PurchaseRecovered);

			StatusChangedReplay = CreateConnectedReplay(StatusChanged);
		}

		#endregion


		#region Private methods

		        /// <summary>
		        /// Because of Conditional, the compiler drops every call to this method unless
		        /// DEV_BUILD is defined. Its subscriptions attach empty handlers, and the returned
		        /// subscriptions are not stored.
		        /// </summary>
		        [Conditional("DEV_BUILD")]
		private void SetupLogging()
		{
			LevelUp.Subscribe(_ =>
			{
			});

		    UserLoggedIn.Subscribe(_ =>
		    {
		    });

		    UserRegistered.Subscribe(_ =>
		    {
		    });

		    FacebookSharing.Subscribe(_ =>
		    {

		    });

            NewGameUnlocked.Subscribe(_ =>
            {
            });

			GiftsCollected.Subscribe(_ =>
			{
			});
			Purchased.Subscribe(_ =>
			{
			});
            PurchaseRecovered.Subscribe(_ =>
            {
            });
            StatusChanged.Subscribe(_ =>
            {
            });
		}

		#endregion
	}
}
