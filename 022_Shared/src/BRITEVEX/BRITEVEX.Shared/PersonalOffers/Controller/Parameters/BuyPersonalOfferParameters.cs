/*
 * Immutable bundle of what a purchase or an offer popup needs: the offer view model, where the buy
 * action came from, the offer's end time and the transaction source.
 */
using System;
using BRITEVEX.Payments.API.Analytics;
using BRITEVEX.Payments.API.Model;
using BRITEVEX.PersonalOffers.API.Model;

namespace BRITEVEX.Shared.PersonalOffers.Controller.Parameters
{
    public class BuyPersonalOfferParameters
    {
        /// <summary>
        /// Sentinel that callers compare against to detect a failed build. It carries an Unknown
        /// source, DateTime.MinValue and the default transaction source.
        /// </summary>
        public static readonly BuyPersonalOfferParameters Empty = new BuyPersonalOfferParameters(PersonalOfferViewModel.Empty, BuyActionSource.Unknown, DateTime.MinValue, default(TransactionSourceType));

        public readonly PersonalOfferViewModel PersonalOffer;
        public readonly BuyActionSource BuyActionSource;
        public readonly DateTime EndTime;
        public readonly TransactionSourceType TransactionSourceType;

        public BuyPersonalOfferParameters(PersonalOfferViewModel personalOffer, BuyActionSource buyActionSource, DateTime endTime, TransactionSourceType transactionSourceType)
        {
            PersonalOffer = personalOffer;
            BuyActionSource = buyActionSource;
            EndTime = endTime;
            TransactionSourceType = transactionSourceType;
        }
    }
}
