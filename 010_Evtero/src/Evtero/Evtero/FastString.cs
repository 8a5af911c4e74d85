/*
 * Interns strings into shared FastString objects, each with an integer id, so equality and hashing
 * compare one int instead of characters. Make looks the text up in a static dictionary under a
 * lock and, on a miss, creates an object with the next id. Get, the implicit conversion and the
 * public constructor all go through Make, so equal text always ends up with the same id.
 */
using System;
using System.Collections.Generic;

namespace Evtero
{
	/// <summary>
	/// This class is responsible for FastString.
	/// Allows to check strings much quicker (using an int)
	/// than using string's Equal() method
	/// </summary>
	public class FastString : IEquatable<FastString>
	{
		static int _lastStringId = 0;
		readonly int _stringId;
		readonly string _str;
		
		public static FastString Make(string str)
		{
			FastString result = null;
			if (str != null)
			{
				lock (StringsCollection)
				{
					// The lookup, the creation and the increment all happen inside one lock, so
					// two threads interning the same new string cannot get different ids.
					if (!StringsCollection.TryGetValue(str, out result))
					{
						result = new FastString(_lastStringId, str);
						StringsCollection[str] = result;
						_lastStringId++;
					}
				}
			}
			return result;
		}
		
		/// <summary>
		/// Takes the id of the interned object but builds a separate object, so it compares equal
		/// to the interned one by id without being the same instance.
		/// </summary>
		public FastString(string str) : this(Make(str).Id, str) { }

		public static FastString Get(string str)
		{
			return Make(str);
		}

		protected FastString(int id, string str)
		{
			_str = str;
			_stringId = id;
		}
		
		public static implicit operator FastString(string str) 
		{
			return FastString.Make(str);
		}
		
		public int Id
		{
			get {return _stringId;}
		}
		
		public string String
		{
			get {return _str;}
		}
		
		public override bool Equals(object obj)
		{
			bool result = false;
			var fastStr = obj as FastString;
			if (fastStr != null)
			{
				result = Equals(fastStr);
			}
			return result;
		}
		
		public bool Equals(FastString obj)
		{
			return _stringId == obj._stringId;
		}
		
		public static bool Equals(FastString s1, FastString s2)
		{
			if (ReferenceEquals(s1, s2)) // both null or same object
				return true;
			if (((object)s1 == null) || ((object)s2 == null)) // one, not both null
				return false;
			return s1.Id == s2.Id;
		}
		
		public override int GetHashCode()
		{
			return _stringId;
		}
		
		public bool Contains(string value)
		{
			return _str != null && _str.Contains(value);
		}

		public string Replace(string oldValue, string newValue)
		{
			return _str == null ? null : _str.Replace(oldValue, newValue);
		}

		public override string ToString()
		{
			return _str;
		}

		public static bool operator == (FastString s1, FastString s2)
		{
			return FastString.Equals(s1, s2);
		}
		
		public static bool operator != (FastString s1, FastString s2)
		{
			return !FastString.Equals(s1, s2);
		}

		/// <summary>
		/// Must stay above Empty: static field initializers run in textual order, and Empty's call
		/// to Make needs this dictionary to exist already.
		/// </summary>
		static readonly Dictionary<string, FastString> StringsCollection = new Dictionary<string, FastString>(1000);
		public static readonly FastString Empty = Make(string.Empty);
	}
}
