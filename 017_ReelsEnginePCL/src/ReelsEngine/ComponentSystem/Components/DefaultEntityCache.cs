/*
 * Stores one entity per reel and line as an array of dictionaries indexed by reel, each keyed by
 * line index, sized once from the reel count.
 */
using System.Collections.Generic;
using System.Linq;
using Evtero;
using Evtero.Entities;

namespace ReelsEngine
{
	public class DefaultEntityCache : IEntityCache
	{
		private readonly IDictionary<int, Entity>[] _cache;
		
		public DefaultEntityCache(int reelCount)
		{
			_cache = new IDictionary<int, Entity>[reelCount];
			for (var i = 0; i < reelCount; i++)
			{
				_cache[i] = new Dictionary<int, Entity>();
			}
		}
		
		public Entity this[int reelIndex, int lineIndex]
		{
			// Unlike TryGetEntity, this throws for a reel outside the array or for a line that was
			// never stored.
			get { return _cache[reelIndex][lineIndex]; }
			set { _cache[reelIndex][lineIndex] = value; }
		}

		public bool TryGetEntity(int reelIndex, int lineIndex, out Entity entity)
		{
			if (reelIndex < 0 || reelIndex >= _cache.Length)
			{
				entity = null;
				return false;
			}

			// A stored null counts as missing.
			return _cache[reelIndex].TryGetValue(lineIndex, out entity) && entity != null;
		}

		public Entity[] this[int reelIndex]
		{
			// Returns a new array of the reel's entities in dictionary enumeration order, not
			// sorted by line.
			get { return _cache[reelIndex].Values.ToArray(); }
		}
	}
}
