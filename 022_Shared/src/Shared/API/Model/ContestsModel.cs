/*
 * Holds contest results with the time they were obtained; TournamaniaDataExtensions measures
 * remaining time from Time. Empty has no contests and DateTime.MinValue.
 */
using System;
using BRITEVEX.Tournamania.API.Contest.Dto;
using Evtero.Utils;
using Core.Utils;

namespace BRITEVEX.Tournamania.API.Model
{
    public class ContestsModel
    {
        public readonly ContestResult[] Contests;
        public readonly DateTime Time;

        public ContestsModel(ContestResult[] contests, DateTime time)
        {
            Contests = contests;
            Time = time;
        }

        public static readonly ContestsModel Empty = new ContestsModel(new ContestResult[0], DateTime.MinValue);
    }
}
