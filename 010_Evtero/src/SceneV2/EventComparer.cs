/*
 * Compares event keys by exact Type and ordinal Name, so hash collections using this comparer
 * treat two keys alike only when both parts match.
 */
using System.Collections.Generic;

namespace Evtero.SceneV2
{
	public class EventComparer : IEqualityComparer<EventKey>
	{
		public bool Equals(EventKey x, EventKey y)
		{
			return x.Type == y.Type && string.Equals(x.Name, y.Name, System.StringComparison.Ordinal);
		}

		public int GetHashCode(EventKey key)
		{
			unchecked
			{
				int hash = key.Name != null ? key.Name.GetHashCode() : 0;
				// The multiply binds before the XOR, giving (nameHash * 397) ^ typeHash; a null
				// name or type contributes 0 and never throws.
				return hash * 397 ^ (key.Type != null ? key.Type.GetHashCode() : 0);
			}
		}
	}
}
