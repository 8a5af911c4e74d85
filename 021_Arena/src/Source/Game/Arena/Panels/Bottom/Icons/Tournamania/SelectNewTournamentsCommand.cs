/*
 * Picks the tournaments in the current list whose sub-contest id is absent from a previously
 * cached list.
 */
using Core.Utils;
using BRITEVEX.Tournamania.API.Contest.Dto;
using System.Linq;

namespace BRITEVEX.Arena.Panels.Bottom.Icons.Tournamania
{
    public class SelectNewTournamentsCommand
    {
        /// <summary>
        /// Example: actual ids {1, 2, 3} and cached ids {2} give {1, 3}; a null cached list means
        /// that everything is new.
        /// </summary>
        public ContestResult[] Execute(ContestResult[] actualTournaments, ContestResult[] cachedTournaments)
        {
            if (actualTournaments == null)
            {
                // A null actual list yields the shared empty array, so callers can test Length
                // without a null check.
                return Array<ContestResult>.Empty;
            }

            if (cachedTournaments == null)
            {
                return actualTournaments;
            }

            // Each actual entry is checked against every cached entry, and duplicate ids in the
            // actual list are kept as they are.
            var newTournaments = actualTournaments.Where(
                actualTournament => cachedTournaments.Any(
                    cachedTournament => cachedTournament.contestListEntity.subContestId == actualTournament.contestListEntity.subContestId) == false)
                .ToArray();
            return newTournaments;
        }
    }
}
