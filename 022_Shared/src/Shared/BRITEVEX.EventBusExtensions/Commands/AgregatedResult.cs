/*
 * Holds a sequence of results of any type in one object.
 */
using System.Collections.Generic;

namespace BRITEVEX.EventBusExtensions.Commands
{
    public class AgregatedResult
    {
        public readonly IEnumerable<object> Results;

        public AgregatedResult(IEnumerable<object> results)
        {
            // The reference is stored as given, without a copy.
            Results = results;
        }
    }
}
