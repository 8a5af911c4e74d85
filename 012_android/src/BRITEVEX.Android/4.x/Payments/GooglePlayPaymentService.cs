/*
 * Adapts the generic Google Play payment service to the non-generic IPaymentService interface.
 * Each interface member is implemented explicitly and forwards to the base class. Buy casts the
 * IPayment back to Payment<GooglePlayPurchase>. Outcome callbacks from the base raise private
 * events that interface subscribers attach to. Successful purchases and recoveries are first
 * published to the session event aggregator, while failures go only to the events.
 */
using System;
using System.Threading.Tasks;
using InAppPurchases;
using InAppPurchases.GooglePlay;
using BRITEVEX.Shared.Payments.Model;
using BRITEVEX.Shared.Payments.Service;

namespace BRITEVEX.Android.Payments
{
	public class GooglePlayPaymentService : PaymentService<Payment<GooglePlayPurchase>, GooglePlayPurchase, TransactionStatusResponse>, IPaymentService
	{
		/// <summary>
		/// Must be non-null: OnPurchased and OnPurchaseRecovered dereference it without a check.
		/// </summary>
		private readonly BRITEVEX.Shared.SessionEventAggregator _eventAggregator;

		public GooglePlayPaymentService(
			PaymentContext<Payment<GooglePlayPurchase>, GooglePlayPurchase> paymentContext, 
			IPurchaseService<GooglePlayPurchase> purchaseService, 
			IPaymentFactory<Payment<GooglePlayPurchase>, GooglePlayPurchase> paymentFactory, 
			IPaymentStorage<Payment<GooglePlayPurchase>, GooglePlayPurchase> paymentStorage, 
			IPaymentVerifier<Payment<GooglePlayPurchase>, GooglePlayPurchase, TransactionStatusResponse> paymentVerifier,
			IPaymentLogger paymentLogger,
			BRITEVEX.Shared.SessionEventAggregator eventAggregator)
			: base(paymentContext, purchaseService, paymentFactory, paymentStorage, paymentVerifier, paymentLogger)
		{
			_eventAggregator = eventAggregator;
		}

		IPayment IPaymentService.CreatePayment(string productName)
		{
			return base.CreatePayment(productName);
		}

		Task IPaymentService.Buy(IPayment payment)
		{
			// Throws InvalidCastException if the payment is not a Payment<GooglePlayPurchase>, for
			// example one created by a different service type.
			return base.Buy((Payment<GooglePlayPurchase>)payment);
		}

		/// <summary>
		/// These explicit accessors send interface subscriptions to the private backing events
		/// declared below, because the base class raises nothing itself.
		/// </summary>
		event Action<IPayment, TransactionStatusResponse> IPaymentService.Purchased
		{
			add
			{
				_purchased += value;
			}
			remove
			{
				_purchased -= value;
			}
		}

		event Action<IPayment, TransactionStatusResponse> IPaymentService.PurchaseFailed
		{
			add
			{
				_purchaseFailed += value;
			}
			remove
			{
				_purchaseFailed -= value;
			}
		}

		event Action<IPayment, TransactionStatusResponse> IPaymentService.PurchaseRecovered
		{
			add
			{
				_purchaseRecovered += value;
			}
			remove
			{
				_purchaseRecovered -= value;
			}
		}

		event Action<IPayment, TransactionStatusResponse> IPaymentService.PurchaseRecoverFailed
		{
			add
			{
				_purchaseRecoverFailed += value;
			}
			remove
			{
				_purchaseRecoverFailed -= value;
			}
		}

		/// <summary>
		/// Each event starts with an empty handler, so it can be invoked without a null check even
		/// when nobody has subscribed. Removing every subscriber still leaves that handler in
		/// place.
		/// </summary>
		private event Action<IPayment, TransactionStatusResponse> _purchased = (p, s) => { };
		private event Action<IPayment, TransactionStatusResponse> _purchaseFailed = (p, s) => { };
		private event Action<IPayment, TransactionStatusResponse> _purchaseRecovered = (p, s) => { };
		private event Action<IPayment, TransactionStatusResponse> _purchaseRecoverFailed = (p, s) => { };

		protected override void OnPurchased(Payment<GooglePlayPurchase> payment, TransactionStatusResponse status)
		{
			// The aggregator is notified before the event subscribers, so an exception thrown by a
			// subscriber cannot stop aggregator observers from seeing the purchase.
			_eventAggregator.Purchased.OnNext(new Tuple<IPayment, TransactionStatusResponse>(payment, status));
			_purchased(payment, status);
		}

		protected override void OnPurchaseFailed(Payment<GooglePlayPurchase> payment, TransactionStatusResponse status)
		{
			_purchaseFailed(payment, status);
		}

		protected override void OnPurchaseRecovered(Payment<GooglePlayPurchase> payment, TransactionStatusResponse status)
		{
			_eventAggregator.PurchaseRecovered.OnNext(new Tuple<IPayment, TransactionStatusResponse>(payment, status));
			_purchaseRecovered(payment, status);
		}

		protected override void OnPurchaseRecoverFailed(Payment<GooglePlayPurchase> payment, TransactionStatusResponse status)
		{
			_purchaseRecoverFailed(payment, status);
		}


		void IPaymentService.Initialize()
		{
			base.Initialize();
		}

		void IPaymentService.RunRecovery()
		{
			base.RunRecovery();
		}

		bool IPaymentService.CanMakePayments
		{
			get
			{
				return base.CanMakePayments;
			}
		}
	}
}
