/*
 * Stores usage records in a key-value storage, keyed by the game id written as a decimal string,
 * so game 42 is stored under "42".
 */
using SYDENOR.Common.Env;

namespace BRITEVEX.Shared.Machines.Cleaner
{
    public class MachinesStatisticsProvider
    {
        private readonly IKeyValueStorage _storage;

        public MachinesStatisticsProvider(IKeyValueStorage storage)
        {
            _storage = storage;
        }

        public void Put(MachinesStatisticsItem item)
        {
            _storage.Put(item.GameId.ToString(), item);
        }
        /// <summary>
        /// Returns false either when the key is absent or when the key exists but its stored value
        /// reads back as null.
        /// </summary>
        public bool TryGet(int gameId, out MachinesStatisticsItem item)
        {
            var key = gameId.ToString();
            if (_storage.IsSet(key) == true)
            {
                item = _storage.Get<MachinesStatisticsItem>(key, null);
                return item != null;
            }
            item = null;
            return false;
        }
        /// <summary>
        /// The existence check means removing an unknown id does nothing.
        /// </summary>
        public void Remove(int gameId)
        {
            var key = gameId.ToString();
            if (_storage.IsSet(key) == true)
            {
                _storage.Remove(key);
            }
        }

        public bool Any(int gameId)
        {
            var result = _storage.IsSet(gameId.ToString());
            return result;
        }
    }
}
