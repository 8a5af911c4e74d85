/*
 * Describes one personal offer, including its id, type, payment page, end time, priority, trigger
 * and purchase limits. Most fields are readonly after construction. Only the purchase count and
 * the shown flag can change. PersonalOfferModelComparer gives value equality over four identity
 * fields, so that offers can be deduplicated in sets or dictionaries even when times, counts or
 * priority differ.
 */
using System;
using System.Collections.Generic;

namespace BRITEVEX.PersonalOffers.API.Model
{
    public class PersonalOfferModel
    {
        public readonly string OfferId;
        public readonly PersonalOfferType OfferTypeId;
        public readonly int PaymentPageId;
        public readonly bool TakeOrLeave;
        public readonly DateTime EndTime;
        public readonly int Priority;
        public readonly TriggerType TriggerTypeId;
        public readonly int MaxPurchaseCount;
        public readonly string TemplateId;

        /// <summary>
        /// Compared against UtcNow, so EndTime has to be in UTC for this check to hold.
        /// </summary>
        public bool HasExpired => EndTime < DateTime.UtcNow;

        /// <summary>
        /// Sentinel instance. Its EndTime of DateTime.MinValue makes HasExpired true, and its
        /// priority is -1. Note that the constructor takes the payment page id before the offer
        /// type.
        /// </summary>
        public static readonly PersonalOfferModel Empty = new PersonalOfferModel(string.Empty, 0, PersonalOfferType.Unknown, false, DateTime.MinValue, -1, TriggerType.Unknown, 0, 0, string.Empty);

        /// <summary>
        /// Mutable so that purchases can be counted without rebuilding the model. The constructor
        /// seeds it.
        /// </summary>
        public int CurrentPurchaseCount { get; set; }

        public bool Shown { get; set; }

        /// <summary>
        /// The argument order differs from the field order, because paymentPageId comes second.
        /// </summary>
        public PersonalOfferModel(
            string offerId, 
            int paymentPageId, 
            PersonalOfferType offerTypeId, 
            bool takeOrLeave, 
            DateTime endTime, 
            int priority, 
            TriggerType triggerTypeId, 
            int maxPurchaseCount,
            int currentPurchaseCount,
            string templateId
            )
        {
            OfferId = offerId;
            PaymentPageId = paymentPageId;
            OfferTypeId = offerTypeId;
            TakeOrLeave = takeOrLeave;
            EndTime = endTime;
            Priority = priority;
            TriggerTypeId = triggerTypeId;
            MaxPurchaseCount = maxPurchaseCount;
            CurrentPurchaseCount = currentPurchaseCount;
            TemplateId = templateId;
        }
    }

    public class PersonalOfferModelComparer : IEqualityComparer<PersonalOfferModel>
    {
        /// <summary>
        /// Equality looks only at OfferId, OfferTypeId, PaymentPageId and TakeOrLeave. Two offers
        /// that differ only in EndTime or CurrentPurchaseCount count as equal.
        /// </summary>
        public bool Equals(PersonalOfferModel x, PersonalOfferModel y)
        {
            // Covers two nulls, which count as equal.
            if (ReferenceEquals(x, y))
            {
                return true;
            }
            if (ReferenceEquals(x, null) || ReferenceEquals(y, null))
            {
                return false;
            }

            return
                x.OfferId == y.OfferId &&
                x.OfferTypeId == y.OfferTypeId &&
                x.PaymentPageId == y.PaymentPageId &&
                x.TakeOrLeave == y.TakeOrLeave;
        }

        /// <summary>
        /// The hash uses the same four fields as Equals, so equal models hash alike.
        /// </summary>
        public int GetHashCode(PersonalOfferModel item)
        {
            if (ReferenceEquals(item, null))
            {
                return 0;
            }

            // A null OfferId hashes as 0 rather than throwing.
            var hashOfferId = item.OfferId == null ? 0 : item.OfferId.GetHashCode();
            var hashOfferTypeId = item.OfferTypeId.GetHashCode();
            var hashPaymentPageId = item.PaymentPageId.GetHashCode();
            var hashTakeOrLeave = item.TakeOrLeave.GetHashCode();

            // XOR combines the field hashes. Equal values in different fields can cancel out,
            // which costs only hash spread and does not affect correctness.
            return hashOfferId ^ hashOfferTypeId ^ hashPaymentPageId ^ hashTakeOrLeave;
        }
    }
}
