/*
 * Immutable snapshot of one hunt: id, availability, steps against total steps, UTC end time and
 * icon URL.
 */
using System;

namespace BRITEVEX.XHunt.Api.Model
{
    public class XHuntInfo
    {
        public string ChaseId { get; }
        public bool IsHuntAvailable { get; }
        public int Steps { get; }
        public int TotalSteps { get; }
        public DateTime EndDateUtc { get; }
        public string HuntIconUrl { get; }


        /// <summary>
        /// Nothing checks steps against totalSteps or the DateTimeKind of endDateUtc; values are
        /// stored as given.
        /// </summary>
        public XHuntInfo(string chaseId, bool isHuntAvailable, int steps, int totalSteps, DateTime endDateUtc, string huntIconUrl)
        {
            ChaseId = chaseId;
            IsHuntAvailable = isHuntAvailable;
            Steps = steps;
            TotalSteps = totalSteps;
            EndDateUtc = endDateUtc;
            HuntIconUrl = huntIconUrl;
        }
    }
}
