/*
 * Common base for queued deeplinks: it keeps the dictionary passed in, without copying it, and
 * exposes it read-only through Parameters.
 */
using System.Collections.Generic;

namespace BRITEVEX.Shared.Deeplinking
{
    public abstract class DeeplinkBase
    {
        private readonly Dictionary<string, string> _parameters;

        protected DeeplinkBase(Dictionary<string, string> parameters)
        {
            _parameters = parameters;
        }

        public IReadOnlyDictionary<string, string> Parameters => _parameters;
    }
}
