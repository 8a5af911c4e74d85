/*
 * Tracks an offer's time span after SetData is called, is given an IFramePulse, and reports
 * through the Updated and Ended events.
 */
using Evtero;
using System;
using BRITEVEX.PersonalOffers.API.Model;

namespace BRITEVEX.PersonalOffers.API
{
    public interface IPersonalOfferTimeTicker
    {
        string OfferId { get; }
        TimeSpan CurrentTimeSpan { get; }

        void SetData(PersonalOfferModel offer);
        void SetFramePulse(IFramePulse gameFramePulse);
        event Action<TimeSpan> Updated;
        event Action Ended;
    }
}
