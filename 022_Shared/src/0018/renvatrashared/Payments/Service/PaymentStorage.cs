/*
 * Keeps payments in an in-memory list mirrored to a key-value store keyed by PaymentId. The
 * constructor loads every stored key and keeps the non-null values. Removal writes null under the
 * key instead of deleting it, and the null check on load skips those entries. Each mutating method
 * changes the list and then writes the store.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using SYDENOR.Common.Env;
using InAppPurchases;

namespace BRITEVEX.Shared.Payments.Service
{
	public class PaymentStorage<TPurchase> : IPaymentStorage<Payment<TPurchase>, TPurchase>
		where TPurchase : Purchase
	{
		private readonly IKeyValueStorage _keyValueStorage;
		
		private readonly List<Payment<TPurchase>> _payments;

	    public PaymentStorage(IKeyValueStorage keyValueStorage)
		{
			_keyValueStorage = keyValueStorage;
			_payments = new List<Payment<TPurchase>>();

			var keys = _keyValueStorage.GetAllKeys();
			foreach (var key in keys)
			{
				var payment = _keyValueStorage.Get<Payment<TPurchase>>(key, null);
				if (payment != null)
				{
					_payments.Add(payment);
				}
			}
		}

		/// <summary>
		/// No duplicate check is made: adding an existing id leaves two list entries but only one
		/// stored value.
		/// </summary>
		public void AddPayment(Payment<TPurchase> payment)
		{
			_payments.Add(payment);
			_keyValueStorage.Put(payment.PaymentId, payment);
		}

		public void UpdatePayment(Payment<TPurchase> payment)
		{
			// Payments with an empty id are ignored here, although AddPayment does not check for
			// an empty id.
			if (String.IsNullOrEmpty(payment.PaymentId))
				return;
			// The replacement is appended, so an updated payment moves to the end of the order
			// returned by GetPayments.
			var old = _payments.Find(p => p.PaymentId == payment.PaymentId);
            if (old != null)
	            _payments.Remove(old);
			_payments.Add(payment);
			_keyValueStorage.Put(payment.PaymentId, payment);
		}

		public void RemovePayment(Payment<TPurchase> payment)
		{
			// Payments are matched by id only; if no payment has that id, neither the list nor the
			// store changes.
			var old = _payments.Find(p => p.PaymentId == payment.PaymentId);
            if (old != null)
            {
	            _payments.Remove(old);
                _keyValueStorage.Put<Payment<TPurchase>>(old.PaymentId, null);
            }
		}

		public Payment<TPurchase>[] GetPayments()
		{
			// Returns a new array, so changes to the array itself do not touch the list, but its
			// elements are the same payment objects.
			return _payments.ToArray();
		}
	}
}
