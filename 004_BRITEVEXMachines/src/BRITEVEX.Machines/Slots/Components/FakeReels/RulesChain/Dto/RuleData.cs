/*
 * Holds the named values that builders and rules exchange, kept in a string-keyed dictionary. A
 * null or whitespace key is ignored on write and reads back as null, and a missing key also reads
 * back as null.
 */
using System.Collections.Generic;

namespace BRITEVEX.Machines.Slots.Components.FakeReels.RulesChain.Dto
{
	public class RuleData : IRuleData
	{
		private readonly Dictionary<string, object> _data;

		public RuleData()
		{
			_data = new Dictionary<string, object>();
		}

		/// <summary>
		/// Keeps the given dictionary itself, so writes through either this object or the caller's
		/// dictionary are seen by both.
		/// </summary>
		public RuleData(Dictionary<string, object> data)
		{
			_data = data;
		}

		public object GetDataValue(string key)
		{
			object result = null;
			if (!string.IsNullOrWhiteSpace(key))
			{
				_data.TryGetValue(key, out result);
			}
			return result;
		}

		public void SetDataValue(string key, object value)
		{
			if (!string.IsNullOrWhiteSpace(key))
			{
				// An existing key is overwritten, not duplicated.
				_data[key] = value;
			}
		}

		public bool Contains(string key)
		{
			return _data.ContainsKey(key);
		}

		public void Clear()
		{
			_data.Clear();
		}
	}

	public static class RuleDataExtensions
	{
		public static T GetCustomData<T>(this IRuleData data, string key)
		{
			// A null data object gives default(T), and a stored null gives null for reference
			// types; a stored value of another type makes the cast throw.
			return data != null ? (T)data.GetDataValue(key) : default(T);
		}
	}
}
