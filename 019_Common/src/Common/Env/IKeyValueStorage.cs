/*
 * Defines typed key-value storage: get with a default, put, remove, clear, a presence check and
 * key listing.
 */
using System.Collections.Generic;

namespace SYDENOR.Common.Env
{
	public interface IKeyValueStorage
	{
		T Get<T>(string key, T defaultValue);
		void Put<T>(string key, T value);
		void Clear();
		bool IsSet(string key);
		void Remove(string key);
		IList<string> GetAllKeys();
	}
}
