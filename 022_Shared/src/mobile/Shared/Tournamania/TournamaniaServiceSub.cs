/*
 * Implements ITournamaniaService with no contest data. GetContestForGame always returns -1, the
 * same "no contest" value the real service uses, while WatchContest and GetTournaments throw
 * InvalidOperationException. The two events accept and remove subscribers but are never raised in
 * this class.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using BRITEVEX.Tournamania.API.Contest.Dto;
using BRITEVEX.Shared.Tournamania.Model;

namespace BRITEVEX.Shared.Tournamania
{
    public class TournamaniaServiceStub:ITournamaniaService
    {
        /// <summary>
        /// Throws on every call, so code given this implementation must not watch contests.
        /// </summary>
        public void WatchContest(ContestInfoModel contest)
        {
            throw new InvalidOperationException();
        }

        /// <summary>
        /// -1 matches the real service's result for no contest, so callers take their no-contest
        /// path.
        /// </summary>
        public long GetContestForGame(int gameId)
        {
            return -1;
        }

        /// <summary>
        /// Not part of ITournamaniaService, so it is reachable only through this concrete type, and
        /// it always throws.
        /// </summary>
        public Task<Tuple<ContestResult[], DateTime>> GetTournaments(CancellationToken cancellationToken)
        {
            throw new InvalidOperationException();
        }


        /// <summary>
        /// These start null, unlike the real service's no-op delegates, which does no harm here
        /// because they are never invoked.
        /// </summary>
        private Action<Tuple<ContestResult[], DateTime>> _tournamentsUpdated;
        private Action<HistoryItemLight, double> _tournamentWon;


        /// <summary>
        /// Compare-exchange retry loop as in the real service; combining with a null field simply
        /// yields the new handler.
        /// </summary>
        public event Action<Tuple<ContestResult[], DateTime>> TournamentsUpdated
        {
            add
            {
                Action<Tuple<ContestResult[], DateTime>> a = _tournamentsUpdated;
                Action<Tuple<ContestResult[], DateTime>> b;
                do
                {
                    b = a;
                    Action<Tuple<ContestResult[], DateTime>> c = (Action<Tuple<ContestResult[], DateTime>>)System.Delegate.Combine(b, value);
                    a = System.Threading.Interlocked.CompareExchange(ref _tournamentsUpdated, c, b);
                }
                while (a != (object)b);
            }
            // Removing the last handler sets the field back to null.
            remove
            {
                Action<Tuple<ContestResult[], DateTime>> a = _tournamentsUpdated;
                Action<Tuple<ContestResult[], DateTime>> b;
                do
                {
                    b = a;
                    Action<Tuple<ContestResult[], DateTime>> c = (Action<Tuple<ContestResult[], DateTime>>)System.Delegate.Remove(b, value);
                    a = System.Threading.Interlocked.CompareExchange(ref _tournamentsUpdated, c, b);
                }
                while (a != (object)b);
            }
        }

        /// <summary>
        /// Same loop using delegate + and -, which map to Delegate.Combine and Delegate.Remove.
        /// </summary>
        public event Action<HistoryItemLight, double> TournamentWon
        {
            add
            {
                Action<HistoryItemLight, double> a = _tournamentWon;
                Action<HistoryItemLight, double> b;
                do
                {
                    b = a;
                    Action<HistoryItemLight, double> c = b+value;
                    a = System.Threading.Interlocked.CompareExchange(ref _tournamentWon, c, b);
                }
                while (a != (object)b);
            }
            remove
            {
                Action<HistoryItemLight, double> a = _tournamentWon;
                Action<HistoryItemLight, double> b;
                do
                {
                    b = a;
                    Action<HistoryItemLight, double> c = b-value;
                    a = System.Threading.Interlocked.CompareExchange(ref _tournamentWon, c, b);
                }
                while (a != (object)b);
            }
        }
    }
}
